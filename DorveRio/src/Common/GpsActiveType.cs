using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    /// <summary>
    /// GPS setting with two enabled variants, auto and section, plus Disabled at value 2. Each is
    /// translated.
    /// </summary>
    public enum GpsActiveType
    {
        [ConfigurationTranslation(TranslationType.EnabledAuto)]
        EnabledAuto = 0,

        [ConfigurationTranslation(TranslationType.EnabledSection)]
        EnabledSection = 1,

        [ConfigurationTranslation(TranslationType.Disabled)]
        Disabled = 2,
    }
}

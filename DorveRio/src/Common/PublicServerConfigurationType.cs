using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    /// <summary>
    /// None is 0. The two proxy variants are DirectProxy = 1 and CalnotorProxy = 2, each shown with
    /// its own translation.
    /// </summary>
    public enum PublicServerConfigurationType
    {
        [ConfigurationTranslation(TranslationType.None)]
        None = 0,

        [ConfigurationTranslation(TranslationType.DirectProxy)]
        DirectProxy = 1,

        [ConfigurationTranslation(TranslationType.CalnotorProxy)]
        CalnotorProxy = 2,
    }
}

/*
 * Font size settings ordered from Small to Extreme as values 0 to 3. Each is mapped through
 * ConfigurationTranslation to a TranslationType.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum FontSizeConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Small)]
        Small = 0,

        [ConfigurationTranslation(TranslationType.Middle)]
        Middle = 1,

        [ConfigurationTranslation(TranslationType.Big)]
        Big = 2,

        [ConfigurationTranslation(TranslationType.Extreme)]
        Extreme = 3,
    }
}

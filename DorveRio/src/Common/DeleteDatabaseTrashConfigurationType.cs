/*
 * Retention choices for database trash: never, one, six or twelve months, as values 0 to 3. Each
 * member is tagged with its translation key.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum DeleteDatabaseTrashConfigurationType
    {
        [ConfigurationTranslation(TranslationType.NeverDelete)]
        Never = 0,

        [ConfigurationTranslation(TranslationType.OneMonth)]
        OneMonth = 1,

        [ConfigurationTranslation(TranslationType.SixMonth)]
        SixMonth = 2,

        [ConfigurationTranslation(TranslationType.TwelveMonth)]
        TwelveMonth = 3,
    }
}

/*
 * Font family choices Arial, Arial Black and Comic Sans MS, as values 0 to 2, each tagged with its
 * translation key.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum FontFamilyConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Arial)]
        Arial = 0,

        [ConfigurationTranslation(TranslationType.Arial_Black)]
        Arial_Black = 1,

        [ConfigurationTranslation(TranslationType.Comic_Sans_MS)]
        Comic_Sans_MS = 2,
    }
}

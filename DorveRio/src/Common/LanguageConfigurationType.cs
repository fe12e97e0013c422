/*
 * Language options; German, at value 0, is the only member.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum LanguageConfigurationType
    {
        [ConfigurationTranslation(TranslationType.German)]
        German = 0,
    }
}

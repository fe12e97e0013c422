/*
 * Enabled maps to the LoginRequired translation, and Disabled maps to LoginNotRequired.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum LoginAfterAppResumeConfigurationType
    {
        [ConfigurationTranslation(TranslationType.LoginRequired)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.LoginNotRequired)]
        Disabled = 1,
    }
}

/*
 * Enabled is labelled through the Show translation and Disabled through Hide.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum ShowArticlesInReportConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Show)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Hide)]
        Disabled = 1,
    }
}

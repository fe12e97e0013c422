/*
 * Plain two-state choice; Enabled is 0 and Disabled is 1, and each has its translation.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum EnabledDisableConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Enabled)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Disabled)]
        Disabled = 1,
    }
}

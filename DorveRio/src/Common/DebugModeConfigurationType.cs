/*
 * Two-state switch: Enabled maps to TranslationType.Active, and Disabled maps to Inactive.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum DebugModeConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Active)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Inactive)]
        Disabled = 1,
    }
}

/*
 * Two-state option; Enabled is 0, so an unset value means Enabled.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum RoundedTimeType
    {
        [ConfigurationTranslation(TranslationType.Enabled)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Disabled)]
        Disabled = 1,
    }
}

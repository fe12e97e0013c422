/*
 * Enabled maps to TranslationType.Active and Disabled to Inactive, as values 0 and 1.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum SchedulerTaskConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Active)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Inactive)]
        Disabled = 1,
    }
}

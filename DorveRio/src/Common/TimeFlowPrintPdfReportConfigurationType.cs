/*
 * Enabled (0) or Disabled (1) setting, each linked to its translation through
 * ConfigurationTranslation.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum TimeFlowPrintPdfReportConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Enabled)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Disabled)]
        Disabled = 1,
    }
}

/*
 * Two-state option where Enabled is 0, so a default value of this type means Enabled.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum AccessNetworkInfoType
    {
        [ConfigurationTranslation(TranslationType.Enabled)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.Disabled)]
        Disabled = 1,
    }
}

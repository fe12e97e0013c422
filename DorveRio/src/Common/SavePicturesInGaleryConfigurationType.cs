/*
 * Enabled maps to the Save translation, and Disabled maps to DoNotSave, with values 0 and 1.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum SavePicturesInGaleryConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Save)]
        Enabled = 0,

        [ConfigurationTranslation(TranslationType.DoNotSave)]
        Disabled = 1,
    }
}

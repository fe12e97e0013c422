/*
 * Four background colour choices, values 0 to 3. Each member's ConfigurationTranslation attribute
 * names the TranslationType with the same name.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum BackColorConfigurationType
    {
        [ConfigurationTranslation(TranslationType.TELRIRIXBlue)]
        TELRIRIXBlue = 0,

        [ConfigurationTranslation(TranslationType.TELRIRIXGreen)]
        TELRIRIXGreen = 1,

        [ConfigurationTranslation(TranslationType.TELRIRIXRed)]
        TELRIRIXRed = 2,

        [ConfigurationTranslation(TranslationType.TELRIRIXOrange)]
        TELRIRIXOrange = 3,
    }
}

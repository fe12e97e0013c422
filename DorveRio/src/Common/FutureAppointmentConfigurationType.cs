/*
 * Future appointment range setting: never, one week or two weeks, as values 0 to 2. Each carries a
 * translation key.
 */
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    public enum FutureAppointmentConfigurationType
    {
        [ConfigurationTranslation(TranslationType.Never)]
        Never = 0,

        [ConfigurationTranslation(TranslationType.OneWeek)]
        OneWeek = 1,

        [ConfigurationTranslation(TranslationType.TwoWeek)]
        TwoWeek = 2,
    }
}

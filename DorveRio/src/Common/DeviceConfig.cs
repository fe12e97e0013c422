/*
 * Persists device-local settings as name/value string rows of device_config in
 * CommonSettings.DbRepository and exposes each as a typed static property. Every getter goes
 * through GetConfig<TValue>, which finds the row by name and parses its string by the requested
 * type, falling back to the property's default when the row or its value is missing. Every setter
 * goes through SetConfig, which writes the same string encoding inside a write transaction and
 * creates the row on first use. The two encodings must stay in step: bools as Y or N, enums by
 * name, DateTimeOffset as an XML string in UTC.
 */
using DorveRio.Do;
using DorveRio.Repository;
using Calnotor.Common;
using Calnotor.TableObjects;
using System;
using System.Linq;
using System.Xml;
using Calnotor.ERP.Shared;
using Xamarin.Forms;

namespace DorveRio.Common
{
    /// <summary>
    /// Konfigurationen, die lokal im Device gespeichert werden.
    /// </summary>
    public static class DeviceConfig
    {
        /// <summary>
        /// Looks up the row by exact name. SingleOrDefault yields null when none exists and throws
        /// if two rows share the name, so SetConfig creating a row only when none is found keeps
        /// names unique.
        /// </summary>
        private static device_config GetConfig(string configName)
        {
            return CommonSettings.DbRepository.All<device_config>().SingleOrDefault(uc => uc.name == configName);
        }

        /// <summary>
        /// Returns a boxed value that each property casts to its own type, so TValue must match
        /// that cast. Types are tried in a fixed order: string, short, int, long, DateTimeOffset,
        /// enum, bool. Any other type throws. A missing row and a row whose value is null both give
        /// defaultValue.
        /// </summary>
        private static object GetConfig<TValue>(string configName, object defaultValue)
        {
            var config = GetConfig(configName);
            if (config == null)
            {
                return defaultValue;
            }

            if (config.value == null)
            {
                return defaultValue;
            }

            if (typeof(TValue).IsEqualOrSubclassCheckNullable(typeof(string)))
            {
                return config.value;
            }

            if (typeof(TValue).IsEqualOrSubclassCheckNullable(typeof(short)))
            {
                // Numeric strings go through Convert, which throws for text that is not a number
                // in range instead of falling back to the default.
                return Convert.ToInt16(config.value);
            }

            if (typeof(TValue).IsEqualOrSubclassCheckNullable(typeof(int)))
            {
                return Convert.ToInt32(config.value);
            }

            if (typeof(TValue).IsEqualOrSubclassCheckNullable(typeof(long)))
            {
                return Convert.ToInt64(config.value);
            }

            if (typeof(TValue).IsEqualOrSubclassCheckNullable(typeof(DateTimeOffset)))
            {
                // SetConfig stores the value in UTC and it is turned back to local time here, so
                // the instant is kept but the offset follows the device.
                return XmlConvert.ToDateTimeOffset(config.value).ToLocalTime();
            }

            if (typeof(TValue).IsEnum())
            {
                // Enums are read by name, matching SetConfig, which stores them with ToString.
                return Types.EnumParseName(typeof(TValue), config.value, false);
            }

            if (typeof(TValue).IsEqualOrSubclassCheckNullable(typeof(bool)))
            {
                // Only the exact string Y reads as true. N and any other text read as false.
                return config.value == "Y";
            }

            throw new Exception(typeof(TValue).FullName + " in GetConfig nicht behandelt.");
        }

        private static void SetConfig(string configName, object configValue)
        {
            string value;

            // A null value is stored as a null column, which GetConfig treats as absent. For
            // example, setting ServerAuthToken to null reads back as string.Empty.
            if (configValue == null)
            {
                value = null;
            }
            else if (configValue is string || configValue is short || configValue is int || configValue is long || configValue.GetType().IsEnum())
            {
                value = configValue.ToString();
            }
            else if (configValue is DateTimeOffset)
            {
                // Normalized to UTC before writing, and GetConfig converts it back to local time.
                value = XmlConvert.ToString(((DateTimeOffset)configValue).ToUniversalTime());
            }
            else if (configValue is Boolean)
            {
                value = (bool)configValue ? "Y" : "N";
            }
            else
            {
                // Conversion happens before the write transaction opens, so an unsupported type
                // throws without touching the database.
                throw new Exception(configValue.GetType().FullName + " in SetConfig nicht behandelt.");
            }
            // The lookup, the possible creation and the value assignment all happen in this one
            // write transaction. If anything throws before Commit, the using declaration disposes
            // it uncommitted.
            using var txn = CommonSettings.DbRepository.BeginWrite();
            var config = GetConfig(configName);
            if (config == null)
            {
                // The first write of a name creates the row. The object SaveObj returns is the one
                // whose value is set below.
                config = CommonSettings.DbRepository.SaveObj(new device_config { name = configName });
            }

            config.value = value;
            txn.Commit();
        }

        public static PublicServerConfigurationType PublicServerProvider
        {
            // Enum properties pass their enum type as TValue so GetConfig parses the stored name.
            // The default is returned unchanged when nothing is stored.
            get { return (PublicServerConfigurationType)GetConfig<PublicServerConfigurationType>("PublicServerProvider", PublicServerConfigurationType.None); }
            set { SetConfig("PublicServerProvider", value); }
        }

        public static string ServerAuthToken
        {
            get { return (string)GetConfig<string>("ServerAuthToken", string.Empty); }
            set { SetConfig("ServerAuthToken", value); }
        }

        public static string ServerApiKey
        {
            get { return (string)GetConfig<string>("ServerApiKey", string.Empty); }
            set { SetConfig("ServerApiKey", value); }
        }

        public static string PublicServerNetName
        {
            // Unlike the other host and net name settings, this one defaults to n/A instead of an
            // empty string.
            get { return (string)GetConfig<string>("PublicServerNetName", "n/A"); }
            set { SetConfig("PublicServerNetName", value); }
        }

        public static string PublicServerHost
        {
            get { return (string)GetConfig<string>("PublicServerHost", string.Empty); }
            set { SetConfig("PublicServerHost", value); }
        }

        public static string PrivateServerNetName
        {
            get { return (string)GetConfig<string>("PrivateServerNetName", string.Empty); }
            set { SetConfig("PrivateServerNetName", value); }
        }

        public static string PrivateServerHost
        {
            get { return (string)GetConfig<string>("PrivateServerHost", string.Empty); }
            set { SetConfig("PrivateServerHost", value); }
        }

        public static LanguageConfigurationType Language
        {
            get { return (LanguageConfigurationType)GetConfig<LanguageConfigurationType>("Language", LanguageConfigurationType.German); }
            set { SetConfig("Language", value); }
        }

        public static FontSizeConfigurationType FontSize
        {
            get {
                // The default depends on the device: Phone and TV start at Small, all other idioms
                // at Middle. A stored value overrides both.
                if (Device.Idiom == TargetIdiom.Phone || Device.Idiom == TargetIdiom.TV)
                {
                    return (FontSizeConfigurationType)GetConfig<FontSizeConfigurationType>("FontSize", FontSizeConfigurationType.Small);
                }

                return (FontSizeConfigurationType)GetConfig<FontSizeConfigurationType>("FontSize", FontSizeConfigurationType.Middle);
            }
            set { SetConfig("FontSize", value); }
        }

        public static FontFamilyConfigurationType FontFamily
        {
            get { return (FontFamilyConfigurationType)GetConfig<FontFamilyConfigurationType>("FontFamily", FontFamilyConfigurationType.Arial); }
            set { SetConfig("FontFamily", value); }
        }

        public static BackColorConfigurationType BackColor
        {
            get { return (BackColorConfigurationType)GetConfig<BackColorConfigurationType>("BackColor", BackColorConfigurationType.TELRIRIXBlue); }
            set { SetConfig("BackColor", value); }
        }

        public static DebugModeConfigurationType DebugMode
        {
            get { return (DebugModeConfigurationType)GetConfig<DebugModeConfigurationType>("DebugMode", DebugModeConfigurationType.Disabled); }
            set { SetConfig("DebugMode", value); }
        }

        public static SchedulerTaskConfigurationType SchedulerTaskMode
        {
            get { return (SchedulerTaskConfigurationType)GetConfig<SchedulerTaskConfigurationType>("SchedulerTaskMode", SchedulerTaskConfigurationType.Disabled); }
            set { SetConfig("SchedulerTaskMode", value); }
        }

        public static SavePicturesInGaleryConfigurationType SavePicturesInGalery
        {
            get { return (SavePicturesInGaleryConfigurationType)GetConfig<SavePicturesInGaleryConfigurationType>("SavePicturesInGalery", SavePicturesInGaleryConfigurationType.Disabled); }
            set { SetConfig("SavePicturesInGalery", value); }
        }

        public static AccessNetworkInfoType AccessNetworkInfo
        {
            get { return (AccessNetworkInfoType)GetConfig<AccessNetworkInfoType>("AccessNetworkInfo", AccessNetworkInfoType.Disabled); }
            set { SetConfig("AccessNetworkInfo", value); }
        }

        public static LoginAfterAppResumeConfigurationType LoginAfterAppResume
        {
            get { return (LoginAfterAppResumeConfigurationType)GetConfig<LoginAfterAppResumeConfigurationType>("LoginAfterAppResume", LoginAfterAppResumeConfigurationType.Disabled); }
            set { SetConfig("LoginAfterAppResume", value); }
        }

        public static ShowArticlesInReportConfigurationType ShowArticlesInTimeFlowReport
        {
            get { return (ShowArticlesInReportConfigurationType)GetConfig<ShowArticlesInReportConfigurationType>("ShowArticlesInTimeFlowReport", ShowArticlesInReportConfigurationType.Enabled); }
            set { SetConfig("ShowArticlesInTimeFlowReport", value); }
        }

        public static TimeFlowPrintPdfReportConfigurationType TimeFlowPrintPdfReport
        {
            get { return (TimeFlowPrintPdfReportConfigurationType)GetConfig<TimeFlowPrintPdfReportConfigurationType>("TimeFlowPrintPdfReport", TimeFlowPrintPdfReportConfigurationType.Disabled); }
            set { SetConfig("TimeFlowPrintPdfReport", value); }
        }
        public static DeleteDatabaseTrashConfigurationType DeleteDatabaseTrash
        {
            get { return (DeleteDatabaseTrashConfigurationType)GetConfig<DeleteDatabaseTrashConfigurationType>("DeleteDatabaseTrash", DeleteDatabaseTrashConfigurationType.SixMonth); }
            set { SetConfig("DeleteDatabaseTrash", value); }
        }

        public static FutureAppointmentConfigurationType FutureAppointment
        {
            get { return (FutureAppointmentConfigurationType)GetConfig<FutureAppointmentConfigurationType>("FutureAppointment", FutureAppointmentConfigurationType.OneWeek); }
            set { SetConfig("FutureAppointment", value); }
        }

        public static AutoTimeConfigurationType ShowAutoTime
        {
            get { return (AutoTimeConfigurationType)GetConfig<AutoTimeConfigurationType>("ShowAutoTime", AutoTimeConfigurationType.Enabled); }
            set { SetConfig("ShowAutoTime", value); }
        }

        public static AppointmentShowingType ShowAppointmentCalenderType
        {
            get { return (AppointmentShowingType)GetConfig<AppointmentShowingType>("ShowAppointmentCalenderType", AppointmentShowingType.Disabled); }
            set { SetConfig("ShowAppointmentCalenderType", value); }
        }

        public static ScanningTorchType ScanningTorchMode
        {
            get { return (ScanningTorchType)GetConfig<ScanningTorchType>("ScanningTorchMode", ScanningTorchType.Disabled); }
            set { SetConfig("ScanningTorchMode", value); }
        }

        public static TimeFlowOverlapType TimeFlowOverlapMode
        {
            get { return (TimeFlowOverlapType)GetConfig<TimeFlowOverlapType>("TimeFlowOverlapMode", TimeFlowOverlapType.Disabled); }
            set { SetConfig("TimeFlowOverlapMode", value); }
        }

        public static RoundedTimeType RoundedTimeMode
        {
            get { return (RoundedTimeType)GetConfig<RoundedTimeType>("RoundedTimeMode", RoundedTimeType.Disabled); }
            set { SetConfig("RoundedTimeMode", value); }
        }

        public static GpsActiveType GpsActivMode
        {
            get { return (GpsActiveType)GetConfig<GpsActiveType>("GpsActivMode", GpsActiveType.Disabled); }
            set { SetConfig("GpsActivMode", value); }
        }

        public static int GpsTrackingInterval
        {
            // Stored and read as a plain int. No unit or range is applied here.
            get { return (int)GetConfig<int>("GpsTrackingInterval", 10); }
            set { SetConfig("GpsTrackingInterval", value); }
        }

        public static TimeSpan GpsTrackingStartTime
        {
            // Start and end are kept as whole hours. The setter truncates TotalHours, so 08:30
            // (8.5) is stored as 8 and reads back as 08:00. The defaults are 8 and 18 hours.
            get { return TimeSpan.FromHours(((int)GetConfig<int>("GpsTrackingStartTime", 8))); }
            set { SetConfig("GpsTrackingStartTime", (int)value.TotalHours); }
        }

        public static TimeSpan GpsTrackingEndTime
        {
            get { return TimeSpan.FromHours(((int)GetConfig<int>("GpsTrackingEndTime", 18))); }
            set { SetConfig("GpsTrackingEndTime", (int)value.TotalHours); }
        }

        public static string EMailSenderAddress
        {
            get { return (string)GetConfig<string>("EMailSenderAddress", ""); }
            set { SetConfig("EMailSenderAddress", value); }
        }

        public static string EMailSMTPServer
        {
            get { return (string)GetConfig<string>("EMailSMTPServer", ""); }
            set { SetConfig("EMailSMTPServer", value); }
        }

        public static string EMailUserName
        {
            get { return (string)GetConfig<string>("EMailUserName", ""); }
            set { SetConfig("EMailUserName", value); }
        }

        public static string EMailSenderPassword
        {
            get { return (string)GetConfig<string>("EMailSenderPassword", ""); }
            set { SetConfig("EMailSenderPassword", value); }
        }

        public static bool GetDummyDbAccess()
        {
            // True whenever a DeviceNumber row exists, even if its value is null or empty. The
            // DeviceNumber property would then return string.Empty.
            var s = GetConfig("DeviceNumber");
            return s != null ? true : false;
        }

        public static string DeviceUID
        {
            get { return (string)GetConfig<string>("DeviceUID", string.Empty); }
            set { SetConfig("DeviceUID", value); }
        }

        public static DateTimeOffset? RegistrationDate
        {
            // With TValue DateTimeOffset and a null default, a missing row yields null, which the
            // cast to DateTimeOffset? keeps. Assigning null stores a null value, which also reads
            // back as null.
            get { return (DateTimeOffset?)GetConfig<DateTimeOffset>("RegistrationDate", null); }
            set { SetConfig("RegistrationDate", value); }
        }

        public static user LastLoggedUser
        {
            get
            {
                // Only the id is stored, and null is saved as 0. An id that is not positive
                // returns null without a repository lookup, and otherwise the result is whatever
                // the user lookup returns.
                long id = (long)GetConfig<long>("LastLoggedUser", 0L);
                if (id > 0)
                {
                    return Repositories.RepositoryItem.UserItem.FindUserById(id);
                }
                return null;
            }
            set { SetConfig("LastLoggedUser", value == null ? 0L : value.id); }
        }

        public static string LastLoginVersion
        {
            get { return (string)GetConfig<string>("LastLoginVersion", string.Empty); }
            set { SetConfig("LastLoginVersion", value); }
        }

        public static DateTimeOffset? LastLoginDate
        {
            get { return (DateTimeOffset?)GetConfig<DateTimeOffset>("LastLoginDate", null); }
            set { SetConfig("LastLoginDate", value); }
        }

        public static company LastUsedCompany
        {
            get
            {
                // Same id scheme as LastLoggedUser, resolved through the company repository.
                long id = (long)GetConfig<long>("LastUsedCompany", 0L);
                if (id > 0)
                {
                    return Repositories.RepositoryItem.Company.FindCompanyById(id);
                }
                return null;
            }
            set { SetConfig("LastUsedCompany", value == null ? 0L : value.id); }
        }

        public static bool IsDemoModeActive
        {
            // Stored as Y or N. While this is true, FeatureManager.HasFeature reports every
            // feature as available.
            get { return (bool)GetConfig<bool>("IsDemoModeActive", false); }
            set { SetConfig("IsDemoModeActive", value); }
        }

        public static string DeviceNumber
        {
            // Reads string.Empty when the row is missing or its value is null.
            get { return (string)GetConfig<string>("DeviceNumber", string.Empty); }
            set { SetConfig("DeviceNumber", value); }
        }
    }
}

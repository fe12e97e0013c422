/*
 * Defines a Realm-stored GPS record for a user and device, plus a helper that turns its event kind
 * into display text. The nullable enum event_type is not persisted itself; it reads and writes the
 * string column event_type_helper. Both event_type_string and time_stamp_string are computed from
 * stored values on each read, and event_type_string can depend on TranslationManager having a pack
 * set.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using DorveRio.BaseObjects.Translation;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    public class user_device_gps : RealmObject, IPublicTable
    {
        /// <summary>
        /// Marked Ignored so Realm does not persist it, and it can be set only from within this
        /// assembly.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Realm Defs
        // --- shared fields ---
        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string uid { get; set; }

        public user user_id { get; set; }
        public string note { get; set; }

        //  --- fields ---
        [Ignored]
        public GpsEventType? event_type
        {
            // A null or empty helper string reads back as null; any other text is parsed back to
            // the enum by name.
            get
            {
                if (string.IsNullOrEmpty(event_type_helper))
                    return null;
                Types.TryEnumParseName<GpsEventType>(event_type_helper, true, out GpsEventType result);
                return result;
            }
            set
            {
                // Stores the enum name, so null clears the column to null and UpdateGps is stored
                // as "UpdateGps".
                event_type_helper = value?.ToString();
            }
        }
        public string event_type_helper { get; set; }

        public string event_type_string => EventString.GetEventString(event_type);

        public DateTimeOffset gps_timestamp { get; set; }

        /// <summary>
        /// Converts the stored offset to local time and formats it with the current UI culture's
        /// full date and time pattern.
        /// </summary>
        public string time_stamp_string => gps_timestamp.ToLocalTime().ToString(System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern);
        public double latitude { get; set; }

        public double longitude { get; set; }

        public double altitude { get; set; }

        public double accuracy { get; set; }

        public double altitude_accuracy { get; set; }

        public double heading { get; set; }

        public double speed { get; set; }

        public DateTimeOffset create_date { get; set; }
        public user creator_user_id { get; set; }
        public DateTimeOffset app_modified_date { get; set; }
        public address creator_address_id { get; set; }
        #endregion

     }


    public static class EventString
        {
        /// <summary>
        /// Five event kinds are looked up through TranslationManager, which throws if no pack is
        /// set; the three background GPS kinds return fixed literal text.
        /// </summary>
        public static string GetEventString(GpsEventType? type)
        {
            if (type != null)
            {
                switch (type)
                {
                    case GpsEventType.UpdateGps:
                        return "GPS-Hintergrund";
                    case GpsEventType.GpsStartUp:
                        return "GPS-Hintergrund Start";
                    case GpsEventType.GpsBackgroundServiceDestroy:
                        return "GPS-Hintergrund Beendet";
                    case GpsEventType.Customer_signature:
                        return TranslationManager.GetTranslation(TranslationType.GPSPage_CustomerSignature);
                    case GpsEventType.Delete_signature:
                        return TranslationManager.GetTranslation(TranslationType.GPSPage_Delete_Signature);
                    case GpsEventType.Time_collection_start:
                        return TranslationManager.GetTranslation(TranslationType.GPSPage_Time_Collection_Start);
                    case GpsEventType.Time_collection_end:
                        return TranslationManager.GetTranslation(TranslationType.GPSPage_Time_Collection_End);
                    case GpsEventType.Time_collection_save_entry:
                        return TranslationManager.GetTranslation(TranslationType.GPSPage_Time_Collection_Save);
                }
            }
            // Reached for null, which gives an empty string, and for event kinds with no case
            // above, which give the enum name.
            return type==null? "" : type.ToString();
        }
    }
    
}

		/*
		 * Holds twenty FieldPropertyInfo instances for DorveRio.Do.user_device_gps, built once on
		 * first use of UserDeviceGps. Each pairs that type with the snake_case form of the field
		 * name. The string follows each field's own capitalisation, so two similar-looking names
		 * can split differently. CreatorAddressId is declared last, after AppModifiedDate, which
		 * only affects the order in which the initializers run.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class UserDeviceGps {

          public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "id");
          public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "uid");
          public static FieldPropertyInfo UserId = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "user_id");
          public static FieldPropertyInfo Note = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "note");
          public static FieldPropertyInfo EventType = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "event_type");
          /// <summary>
          /// EventType, EventTypeHelper and EventTypeString are three distinct entries,
          /// "event_type", "event_type_helper" and "event_type_string".
          /// </summary>
          public static FieldPropertyInfo EventTypeHelper = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "event_type_helper");
          public static FieldPropertyInfo EventTypeString = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "event_type_string");
          public static FieldPropertyInfo GpsTimestamp = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "gps_timestamp");
          /// <summary>
          /// The split follows capital letters: GpsTimestamp has a lowercase s and gives
          /// "gps_timestamp", while TimeStampString has a capital S and gives "time_stamp_string".
          /// </summary>
          public static FieldPropertyInfo TimeStampString = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "time_stamp_string");
          public static FieldPropertyInfo Latitude = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "latitude");
          public static FieldPropertyInfo Longitude = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "longitude");
          public static FieldPropertyInfo Altitude = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "altitude");
          public static FieldPropertyInfo Accuracy = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "accuracy");
          /// <summary>
          /// AltitudeAccuracy is a separate entry from Accuracy, mapping to "altitude_accuracy"
          /// rather than sharing "accuracy".
          /// </summary>
          public static FieldPropertyInfo AltitudeAccuracy = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "altitude_accuracy");
          public static FieldPropertyInfo Heading = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "heading");
          public static FieldPropertyInfo Speed = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "speed");
          public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "create_date");
          public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "creator_user_id");
          public static FieldPropertyInfo AppModifiedDate = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "app_modified_date");
          public static FieldPropertyInfo CreatorAddressId = new FieldPropertyInfo(typeof(DorveRio.Do.user_device_gps), "creator_address_id");

      }
}

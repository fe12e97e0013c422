		/*
		 * Holds just two FieldPropertyInfo instances for DorveRio.Do.device_feature, Name as
		 * "name" and Expires as "expires", with no Id entry.
		 */
		using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
   public static class DeviceFeature {

          public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.device_feature), "name");
          public static FieldPropertyInfo Expires = new FieldPropertyInfo(typeof(DorveRio.Do.device_feature), "expires");

      }
}

/*
 * Declares just two descriptors for DorveRio.Do.user_config, id and user_id, each built once from
 * that type and a name literal.
 */
namespace DorveRio.Objects
{
    public static class UserConfig
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_config), ("id"));

		public static Field.FieldPropertyInfo UserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_config), ("user_id"));

	}
}

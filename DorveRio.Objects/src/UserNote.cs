/*
 * Declares descriptors for four columns of DorveRio.Do.user_note, each built once from that type
 * and a name literal. UserId uses the same user_id literal as UserConfig.UserId, but the two are
 * bound to different types and are separate objects.
 */
namespace DorveRio.Objects
{
    public static class UserNote
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_note), ("id"));

		public static Field.FieldPropertyInfo UserId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_note), ("user_id"));

		public static Field.FieldPropertyInfo Notes =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_note), ("notes"));

		public static Field.FieldPropertyInfo LastModified =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_note), ("last_modified"));

	}
}

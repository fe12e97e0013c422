/*
 * Holds Field.FieldPropertyInfo descriptors for five columns of DorveRio.Do.user_history, each
 * built once from that type and a name literal. Unlike the other classes here, it declares no Id
 * field. Its timestamp column is last_modified, as in UserNote, rather than app_modified_date.
 */
using System;

namespace DorveRio.Objects
{
    public static class UserHistory
    {
		public static Field.FieldPropertyInfo CurrentUser =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_history), ("current_user"));

		public static Field.FieldPropertyInfo CurrentDatetime =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_history), ("current_datetime"));

		public static Field.FieldPropertyInfo Description =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_history), ("description"));

		public static Field.FieldPropertyInfo Action =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_history), ("action"));

		public static Field.FieldPropertyInfo LastModified =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.user_history), ("last_modified"));

	}
}

/*
 * Holds one FieldPropertyInfo per user_permission member, so callers can pass them to
 * ToLinkedFields or FieldPath without retyping table or field names.
 */
namespace DorveRio.Objects
{
    using DorveRio.Do;
    using DorveRio.Objects.Field;

    public static class UserPermission
    {
        /// <summary>
        /// Each name comes from nameof, so renaming a user_permission member changes the stored
        /// FieldName with it.
        /// </summary>
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(user_permission), nameof(user_permission.id));
        public static FieldPropertyInfo UserId = new FieldPropertyInfo(typeof(user_permission), nameof(user_permission.user_id));
        public static FieldPropertyInfo Permission = new FieldPropertyInfo(typeof(user_permission), nameof(user_permission.permission));
        public static FieldPropertyInfo PermissionHelper = new FieldPropertyInfo(typeof(user_permission), nameof(user_permission.permission_helper));
    }
}

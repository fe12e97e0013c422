/*
 * Pairs a table type with one of its field names, and turns argument lists of such pairs into
 * either a linked-fields builder or a dot-joined path string.
 */
namespace DorveRio.Objects.Field
{
    using System;
    using System.Text;

    using Calnotor.Common;

    public class FieldPropertyInfo
    {
        public readonly Type TableType;

        public readonly string TableName;

        public readonly string FieldName;

        public FieldPropertyInfo(Type tableType, string fieldName)
        {
            this.TableType = tableType;
            // TableName is the type's short Name without namespace, so same-named types in
            // different namespaces give equal TableName values.
            this.TableName = tableType.Name;
            this.FieldName = fieldName;
        }

        public static ILinkedFields ToLinkedFields(params FieldPropertyInfo[] fields)
        {
            // Empty input is rejected before any builder is created.
            if (fields.Length == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(fields));
            }

            LinkedFieldsBuilder ret = new LinkedFieldsBuilder();

            for (int i = 0; i < fields.Length; i++)
            {
                ret.AddPart(string.Empty, fields[i].TableName, fields[i].FieldName);
            }

            return ret;
        }

        public static string FieldPath(params FieldPropertyInfo[] fields)
        {
            // Needs at least one field; names join in argument order, e.g. UserPermission.UserId
            // then UserPermission.Id gives "user_id.id".
            StringBuilder sb = new StringBuilder(fields[0].FieldName);
            for (int i = 1; i < fields.Length; i++)
            {
                sb.Append(".");
                sb.Append(fields[i].FieldName);
            }
            return sb.ToString();
        }
    }
}

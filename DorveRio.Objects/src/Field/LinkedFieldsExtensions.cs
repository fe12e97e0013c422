/*
 * Joins the field names of a linked-fields chain with dots in index order, matching FieldPath's
 * format; the chain needs at least one entry.
 */
namespace DorveRio.Objects.Field
{
    using System.Text;

    using Calnotor.Common;

    public static class LinkedFieldsExtensions
    {
        public static string FieldNames(this ILinkedFields fields)
        {
            StringBuilder sb = new StringBuilder(fields[0].Field.FieldName);
            for (int i = 1; i < fields.Count; i++)
            {
                sb.Append(".");
                sb.Append(fields[i].Field.FieldName);
            }
            return sb.ToString();
        }
    }
}

namespace Calnotor.Common
{
    /// <summary>
    /// A field of a QualifiedTableName, written "db.table.field" or "table.field".
    /// </summary>
    public class QualifiedFieldName
    {
        /// <summary>
        /// Reads the form ToString writes: the field is the part after the last '.'.
        /// </summary>
        public QualifiedFieldName(string qualifiedName)
        {
            int dot = qualifiedName.LastIndexOf('.');
            Table = new QualifiedTableName(dot < 0 ? string.Empty : qualifiedName.Substring(0, dot));
            FieldName = qualifiedName.Substring(dot + 1);
        }

        public QualifiedFieldName(string databaseName, string tableName, string fieldName)
            : this(new QualifiedTableName(databaseName, tableName), fieldName)
        {
        }

        public QualifiedFieldName(QualifiedTableName table, string fieldName)
        {
            Table = table;
            FieldName = fieldName;
        }

        public QualifiedTableName Table { get; }

        public string FieldName { get; }

        public override string ToString()
        {
            return Table + "." + FieldName;
        }
    }
}

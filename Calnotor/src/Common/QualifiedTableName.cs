namespace Calnotor.Common
{
    /// <summary>
    /// A table name with an optional database, written "db.table" or just "table".
    /// </summary>
    public class QualifiedTableName
    {
        /// <summary>
        /// Reads the form ToString writes: the table is the part after the last '.'.
        /// </summary>
        public QualifiedTableName(string qualifiedName)
        {
            int dot = qualifiedName.LastIndexOf('.');
            DatabaseName = dot < 0 ? string.Empty : qualifiedName.Substring(0, dot);
            TableName = qualifiedName.Substring(dot + 1);
        }

        public QualifiedTableName(string databaseName, string tableName)
        {
            DatabaseName = databaseName ?? string.Empty;
            TableName = tableName;
        }

        public string DatabaseName { get; }

        public string TableName { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DatabaseName) ? TableName : DatabaseName + "." + TableName;
        }
    }
}

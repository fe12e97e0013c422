using System;

namespace DorveRio.BaseObjects.Base
{
    /// <summary>
    /// Indicates that a table object is saved with a delete_date field
    /// </summary>
    public interface IDeletableTable : ITableWithID
    {
        /// <summary>
        /// Date the record was marked deleted. The field is kept on the record so that deleted rows
        /// stay in the table.
        /// </summary>
        DateTimeOffset delete_date { get; set; }
    }
}

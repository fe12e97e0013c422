/*
 * Table objects with an ID that record when the app last modified them.
 */
using System;

namespace DorveRio.BaseObjects.Base
{
    public interface IEditableTable : ITableWithID
    {
        DateTimeOffset app_modified_date { get; set; }
    }
}

/*
 * Editable table objects that also carry a string uid, a creation time and the creating user.
 */
using System;
using Calnotor.TableObjects;

namespace DorveRio.BaseObjects.Base
{
    public interface ITableWithNew : IEditableTable
    {
        string uid { get; set; }
        DateTimeOffset create_date { get; set; }
        Do.user creator_user_id { get; set; }
    }
}

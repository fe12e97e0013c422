/*
 * Defines a Realm-persisted contact entry attached to an address. The contact kind is stored as
 * text in type_helper and exposed through the unpersisted type property, which converts in both
 * directions.
 */
using Realms;
using System;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;

namespace DorveRio.Do
{
    [Preserve(true, false)]
    public class address_contact : RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
    {

        [Ignored]
        public ITableRepository Repository
        {
            get;
            internal set;
        }

        [Indexed]
        public Int64 id { get; set; }
        [Indexed]
        public String uid { get; set; }

        public address address_id { get; set; }
        public String data { get; set; }

        [Ignored]
        public AddressContactType type
        {
            get
            {
                return Calnotor.Common.Types.EnumParseName<AddressContactType>(type_helper, false);
            }
            set
            {
                type_helper = value.ToString();
            }
        }
        /// <summary>
        /// Holds the enum name written by the type setter, and type reads it back through
        /// EnumParseName, so writing this string directly changes what type returns.
        /// </summary>
        public String type_helper { get; set; }
        public String note { get; set; }

        public DateTimeOffset create_date { get; set; }
        public user creator_user_id { get; set; }
        public DateTimeOffset app_modified_date { get; set; }
        public delete_journal delete_journal_id { get; set; }
    }
}

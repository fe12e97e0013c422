using Realms;
using System;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    /// <summary>
    /// A document or photo. name is the display name; the content lies in the documents folder
    /// under filename (a GUID).
    /// </summary>
    [Preserve(AllMembers = true)]
    public class @file : RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string uid { get; set; }

        /// <summary>
        /// Stored as its enum name in type_helper.
        /// </summary>
        [Ignored]
        public FileType type
        {
            get
            {
                Types.TryEnumParseName(type_helper, true, out FileType retval);
                return retval;
            }
            set
            {
                type_helper = value.ToString();
            }
        }

        public string type_helper { get; set; }

        public string name { get; set; }

        public long size { get; set; }

        public string filename { get; set; }

        public DateTimeOffset last_write_time { get; set; }

        public DateTimeOffset create_date { get; set; }

        public user creator_user_id { get; set; }

        public address creator_address_id { get; set; }

        public DateTimeOffset app_modified_date { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}

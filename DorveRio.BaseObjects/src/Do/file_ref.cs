using Realms;
using System;
using System.IO;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    /// <summary>
    /// Attaches a file to a row of another table, named by ref_db, ref_table and ref_id.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class file_ref : RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string uid { get; set; }

        public @file file_id { get; set; }

        public string file_id_name => file_id?.name;

        /// <summary>
        /// Path of the file in the documents folder; empty without a file or file name.
        /// </summary>
        public string file_id_full_filename
        {
            get
            {
                if (string.IsNullOrEmpty(file_id?.filename)) { return ""; }

                return Path.Combine(ConfigGlobalData.MobilDocPath, file_id.filename);
            }
        }

        /// <summary>
        /// Last write time of the file in the device's local zone, e.g. "05.03.2024 - 14:07".
        /// </summary>
        public string last_change_datetime => file_id == null ? string.Empty : file_id.last_write_time.ToLocalTime().ToString("dd'.'MM'.'yyyy '-' HH':'mm");

        public string ref_db { get; set; }

        public string ref_table { get; set; }

        public c_incident ref_id { get; set; }

        /// <summary>
        /// Stored as its enum name in export_type_helper.
        /// </summary>
        [Ignored]
        public FileExportType export_type
        {
            get
            {
                Types.TryEnumParseName(export_type_helper, true, out FileExportType retval);
                return retval;
            }
            set
            {
                export_type_helper = value.ToString();
            }
        }

        public string export_type_helper { get; set; }

        public DateTimeOffset create_date { get; set; }

        public user creator_user_id { get; set; }

        public address creator_address_id { get; set; }

        public DateTimeOffset app_modified_date { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}

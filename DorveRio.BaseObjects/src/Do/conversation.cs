using Realms;
using System;
using System.Linq;
using System.Text;
using Calnotor.Common;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    /// <summary>
    /// A chat about an incident between the users whose address ids user_address_ids lists
    /// (";id;id;").
    /// </summary>
    [Preserve(AllMembers = true)]
    public class conversation : RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string uid { get; set; }

        public c_incident c_incident_id { get; set; }

        public string description { get; set; }

        public string user_address_ids { get; set; }

        /// <summary>
        /// Full names of the participants, comma separated; empty while the conversation is not
        /// stored.
        /// </summary>
        public string user_name
        {
            get
            {
                if (!IsManaged)
                    return string.Empty;
                var sb = new StringBuilder();
                foreach (long addr_id in new IdCommaTextList(user_address_ids, ';').GetItems())
                {
                    var addr = Realm.All<address>().FirstOrDefault(a => a.id == addr_id);
                    if (!string.IsNullOrEmpty(addr?.full_name))
                    {
                        if (sb.Length > 0)
                            sb.Append(", ");
                        sb.Append(addr.full_name);
                    }
                }
                return sb.ToString();
            }
        }

        public DateTimeOffset last_message_date { get; set; }

        public DateTimeOffset create_date { get; set; }

        /// <summary>
        /// Creation time in the device's local zone, e.g. "05.03.2024 - 14:07".
        /// </summary>
        public string create_date_string => create_date.ToLocalTime().ToString("dd'.'MM'.'yyyy '-' HH':'mm");

        /// <summary>
        /// Number of messages from others that came after the logged-in user last read this
        /// conversation; empty when there are none.
        /// </summary>
        public string new_message_count_string
        {
            get
            {
                if (!IsManaged)
                    return string.Empty;
                var own_address = ConfigGlobalData.LastLoggedUser?.address_id;
                var reader = Realm.All<conversation_user>().FirstOrDefault(u => u.conversation_id == this && u.user_address_id == own_address);
                var last_read = reader?.last_readed_date;
                int count = Realm.All<conversation_message>().Count(m => m.conversation_id == this && m.delete_journal_id == null && m.creator_address_id != own_address && (last_read == null || m.create_date > last_read.Value));
                return count > 0 ? count.ToString() : string.Empty;
            }
        }

        public user creator_user_id { get; set; }

        public address creator_address_id { get; set; }

        public DateTimeOffset app_modified_date { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}

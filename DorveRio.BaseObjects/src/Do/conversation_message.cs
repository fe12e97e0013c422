/*
 * Defines a Realm-persisted chat message that links to its conversation, creator address and user,
 * an optional file reference and an optional delete journal entry. The computed getters are not
 * stored by Realm, because they have no setter. They derive the message direction, a display
 * timestamp and the attachment path from those links and from the static state in
 * ConfigGlobalData. That state must therefore be set before the getters are read.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using System.IO;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    public class conversation_message : RealmObject, IPublicTable, ITableWithCreatorId
    {
        /// <summary>
        /// Excluded from the Realm schema by Ignored, and settable only from within this assembly.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Preserve]
        public long id { get; set; }

        [Preserve, Indexed]
        public string uid { get; set; }

        [Preserve]
        public conversation conversation_id { get; set; }

      
        /// <summary>
        /// True when the creator address differs from the logged-in user's address. Reading it
        /// throws NullReferenceException if creator_address_id or ConfigGlobalData.LastLoggedUser
        /// is null.
        /// </summary>
        public bool is_incoming => !creator_address_id.Equals(ConfigGlobalData.LastLoggedUser.address_id);

        [Preserve]
        public string message_text { get; set; }
        public string message_datetime_string
        {
            get
            {
                // The stored offset is shifted to the device's local zone. The quoted separators
                // stay literal whatever the current culture, so the result is a two-digit day and
                // month, a four-digit year, a dash and 24-hour time.
                var c = create_date.ToLocalTime();
                return $"{c.ToString("dd'.'MM'.'yyyy '-' HH':'mm")}";
            }
        }

        [Preserve]
        public file_ref file_ref_id { get; set; }

        public string full_file_name
        {
            get
            {
                // Returns an empty string when either the file reference or its file link is
                // missing, so has_attachement reads false.
                if (file_ref_id?.file_id == null) { return ""; }

                // Path.Combine throws if MobilDocPath or the filename is null.
                return Path.Combine(ConfigGlobalData.MobilDocPath, file_ref_id.file_id.filename);
            }
        }



        /// <summary>
        /// Depends entirely on full_file_name, so it also needs ConfigGlobalData.MobilDocPath once
        /// a file is linked.
        /// </summary>
        public bool has_attachement => !string.IsNullOrEmpty(full_file_name);

        /// <summary>
        /// time stamp for record creation on server
        /// </summary>
        [Preserve]
        public System.DateTimeOffset create_date { get; set; }




        [Preserve]
        public address creator_address_id { get; set; }

        /// <summary>
        /// Throws NullReferenceException when the message has no creator address.
        /// </summary>
        public string creator_address_name => creator_address_id.full_name;




        [Preserve]
        public user creator_user_id { get; set; }

        /// <summary>
        /// local change time stamp
        /// </summary>
        [Preserve]
        public System.DateTimeOffset app_modified_date { get; set; }





        /// <summary>
        /// OPTIONAL FIELD: link to delete_journal.id
        /// </summary>
        [Preserve]
        public delete_journal delete_journal_id { get; set; }

        /// <summary>
        /// Realm creates objects through this parameterless constructor. Preserve keeps the linker
        /// from removing it.
        /// </summary>
        [Preserve]
        public conversation_message()
        {
        }
    }
}

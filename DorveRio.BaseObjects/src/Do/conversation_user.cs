/*
 * Defines a Realm-persisted membership record tying an address to a conversation. It carries a
 * per-member read timestamp and colour value, the creator and modification stamps, and an optional
 * delete journal link. Unlike conversation_message, it has no computed members.
 */
using System;
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	/// <summary>
	/// Implements only IPublicTable, not ITableWithCreatorId, even though it holds the same creator
	/// fields as conversation_message.
	/// </summary>
	public class conversation_user :RealmObject, IPublicTable
	{
        /// <summary>
        /// Not stored by Realm, and assignable only inside this assembly.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }


        [Preserve]
        public long id { get; set; }

        [Preserve , Indexed]
        public string uid { get; set; }


        [Preserve]
        public conversation conversation_id { get; set; }

        [Preserve]
        public address user_address_id { get; set; }

        /// <summary>
        /// Nullable, so a membership can exist with no read time stored.
        /// </summary>
        [Preserve]
        public DateTimeOffset? last_readed_date { get; set; }

        [Preserve]
        public int color { get; set; }


		/// <summary>
        /// time stamp for record creation on server
        /// </summary>
        [Preserve]
        public System.DateTimeOffset create_date { get; set; }




		[Preserve]
		public user creator_user_id { get; set; }



		[Preserve]
		public address creator_address_id { get; set; }



		/// <summary>
		/// local change time stamp
		/// </summary>
		[Preserve]
		public DateTimeOffset app_modified_date { get; set; }





		/// <summary>
		/// OPTIONAL FIELD: link to delete_journal.id
		/// </summary>
		[Preserve]
		public delete_journal delete_journal_id { get; set; }

        /// <summary>
        /// Realm materializes records through this parameterless constructor. Preserve protects it
        /// from linker stripping.
        /// </summary>
        [Preserve]
        public conversation_user()
        {
        }
	}
}

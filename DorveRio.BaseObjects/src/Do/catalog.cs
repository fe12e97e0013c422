using Realms;
using System;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;

namespace DorveRio.Do
{
    /// <summary>
    /// An article catalog; company_ids lists the companies that may use it as ";id;" entries.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class catalog : RealmObject, IPublicTable, ITableWithID, ITableObject
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        public address address_id { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Stored as its enum name in kind_helper; an empty helper reads as null.
        /// </summary>
        [Ignored]
        public CatalogKindType? kind
        {
            get
            {
                return String.IsNullOrEmpty(kind_helper) ? (CatalogKindType?)null : Types.EnumParseName<CatalogKindType>(kind_helper, false);
            }
            set
            {
                kind_helper = value?.ToString();
            }
        }

        [Indexed]
        public string kind_helper { get; set; }

        /// <summary>
        /// Stored as its enum name in article_presence_helper.
        /// </summary>
        [Ignored]
        public ArticlePresenceType article_presence
        {
            get
            {
                Types.TryEnumParseName(article_presence_helper, true, out ArticlePresenceType retval);
                return retval;
            }
            set
            {
                article_presence_helper = value.ToString();
            }
        }

        public string article_presence_helper { get; set; }

        public string company_ids { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}

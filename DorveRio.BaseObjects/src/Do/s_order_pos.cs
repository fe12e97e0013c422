using System;
using Calnotor.TableObjects;
using Realms;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;

namespace DorveRio.Do
{
    /// <summary>
    /// An item out of a sales order positions list.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class s_order_pos : RealmObject, ICompanyTable, ITableWithNew, IEditableTable
    {
        /// <summary>
        /// A unique ELO ID for this object - this is the ID of the server copy
        /// and differs from the primary key.
        /// </summary>
        [Indexed]
        public long id { get; set; }

        /// <summary>
        /// A unique global ID for this object.
        /// </summary>
        [Indexed]
        public string uid { get; set; }

        /// <summary>
        /// The company this item belongs to.
        /// </summary>
        public company company_id { get; set; }

        /// <summary>
        /// The sales order this item belongs to.
        /// </summary>
        public s_order s_order_id { get; set; }

        /// <summary>
        /// The order confirmation this item is based on.
        /// </summary>
        public boq_pos boq_pos_id { get; set; }

        /// <summary>
        /// The article of this item.
        /// </summary>
        public article article_id { get; set; }

        /// <summary>
        /// The quantity of the article.
        /// </summary>
        public double quantity { get; set; }

        /// <summary>
        /// A rich text note for the item.
        /// </summary>
        public string short_rich_text_id { get; set; }

        /// <summary>
        /// Specifies the base number of units for the price.
        /// </summary>
        public int price_unit { get; set; }

        /// <summary>
        /// The unit of the item.
        /// </summary>
        public article_unit article_unit_id { get; set; }

        /// <summary>
        /// The boq position type.
        /// </summary>
        public BoqPosType pos_type
        {
            // Realm persists only the string helper, so the enum is read back by parsing
            // pos_type_helper by name on every access. Types.EnumParseName is unshown, so what a
            // null, empty or unknown helper yields depends on it and on the false flag passed
            // here.
            get { return Types.EnumParseName<BoqPosType>(pos_type_helper, false); }
            // The enum is stored by its ToString name, not its number. Renaming a BoqPosType
            // member therefore breaks parsing of records already saved under the old name, while
            // reordering members does not.
            set { pos_type_helper = value.ToString(); }
        }

        /// <summary>
        /// A helper string for storing the boq position type.
        /// </summary>
        public string pos_type_helper { get; set; }

        /// <summary>
        /// The effective price.
        /// </summary>
        public double buy_price { get; set; }

        /// <summary>
        /// The recommended price.
        /// </summary>
        public double list_buy_price { get; set; }

        /// <summary>
        /// The sales price.
        /// </summary>
        public double sale_price { get; set; }

        /// <summary>
        /// Is the posiition is scanned manually with its barcode or through the positions list.
        /// </summary>
        public bool is_scanned { get; set; }

        /// <summary>
        /// The delivery date requested by the customer.
        /// </summary>
        public DateTimeOffset? desired_delivery_date { get; set; }

        /// <summary>
        /// The delivery date the supplier wants to use.
        /// </summary>
        public DateTimeOffset? confirmed_delivery_date { get; set; }

        /// <summary>
        /// Specifies wether the order confirmation allows an equivalent article to deliver.
        /// </summary>
        public bool allow_equivalent { get; set; }

        /// <summary>
        /// The quantity which was cancelled.
        /// </summary>
        public double cancelled_quantity { get; set; }

        /// <summary>
        /// The quantity which was already delivered.
        /// </summary>
        public double delivered_quantity { get; set; }

        #region Table Helpers

        /// <summary>
        /// Ignored keeps the repository reference out of the Realm schema, so it is never persisted
        /// and is null on any instance until code inside this assembly assigns it. Only this
        /// assembly can set it because the setter is internal.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        /// <summary>
        /// The creation date of the record.
        /// </summary>
        public DateTimeOffset create_date { get; set; }

        /// <summary>
        /// User that created the record
        /// </summary>
        public user creator_user_id { get; set; }

        /// <summary>
        /// Last modification date of the application.
        /// </summary>  
        public DateTimeOffset app_modified_date { get; set; }

        /// <summary>
        /// Specifies whether the record has been deleted
        /// </summary>
        public delete_journal delete_journal_id { get; set; }

        #endregion

    }
}

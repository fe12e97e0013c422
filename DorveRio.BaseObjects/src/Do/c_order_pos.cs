/*
 * Persists one position of a c_order in Realm, tying it to its owning order, a boq_pos, the
 * company, the creating user and a delete_journal entry, with quantity and price figures stored as
 * plain values. Only the Repository property stays out of storage.
 */
namespace DorveRio.Do
{
    using Realms;
    using DorveRio.BaseObjects.Base;
    using Calnotor.TableObjects;
    using System;

// CLASS AUTOMATICALLY GENERATED ON 08.10.2020 10:57:12 - DO NOT MODIFY BY HAND
#pragma warning disable 1587

/// <summary>
/// Sales quote position
/// </summary>
    [Preserve(AllMembers = true, Conditional = false)]
    public class c_order_pos : RealmObject, ICompanyTable
    {
        #region public properties

        #region id

        /// <summary>
        /// Indexed only to speed lookups; nothing here makes id unique.
        /// </summary>
        [Indexed]
        public long id { get; set; }

        #endregion // id

        #region uid

        [Indexed]
        public string uid { get; set; }

        #endregion // uid

        #region company_id
        
        public Do.company company_id { get; set; }

        #endregion // company_id

        #region c_order_id
        
        /// <summary>
        /// Back-reference to the owning order, while c_order.root_pos_id points at a c_order_pos,
        /// so the two records can reference each other.
        /// </summary>
        public Do.c_order c_order_id { get; set; }

        #endregion // c_order_id

        #region boq_pos_id
        
        public Do.boq_pos boq_pos_id { get; set; }

        #endregion // boq_pos_id

        #region quantity
        
        public double quantity { get; set; }

        #endregion // quantity

        #region final_sale_price_sum
        
        /// <summary>
        /// Stored as given; nothing here derives it from quantity or price_unit.
        /// </summary>
        public double final_sale_price_sum { get; set; }

        #endregion // final_sale_price_sum

        #region price_unit
        
        public Int32 price_unit { get; set; }

        #endregion // price_unit

        #region create_date
        
        public System.DateTimeOffset create_date { get; set; }

        #endregion // create_date

        #region creator_user_id
        
        public Do.user creator_user_id { get; set; }

        #endregion // creator_user_id

        #region app_modified_date
        
        public System.DateTimeOffset app_modified_date { get; set; }

        #endregion // app_modified_date

        #region delete_journal_id
        
        public Do.delete_journal delete_journal_id { get; set; }

        #endregion // delete_journal_id

        #endregion // public properties

        #region Custom code after

        /// <summary>
        /// Ignored keeps Repository out of the Realm schema, so it is never persisted, and the
        /// internal setter lets only this assembly assign it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #endregion
    }

}

using DorveRio.BaseObjects.Base;
using Realms;
using Realms.Schema;
using System;
using System.Linq;
using Calnotor.TableObjects;
using Calnotor.Common;
using Calnotor.ERP.Shared;

namespace DorveRio.Do
{
    /// <summary>Order request</summary>
    [Preserve(AllMembers = true)]
   /// <summary>
    /// Wrapper for the TELRIRIX table ' s_order '
    /// <see cref="Calnotor.ERP.Shared.TableDescriptions.s_orderDescription" />
    /// </summary>
    public class s_order : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
    {
        /// <summary>
        /// Marked Ignored so Realm does not persist the repository reference; it is runtime state
        /// only and is not stored with the record.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        /// <summary>Order request&apos;s unique identifier.</summary>
        [Indexed]
        public long id { get; set; }
        /// <summary>Order request&apos;s unique identifier</summary>
        [Indexed]
        public string uid { get; set; }
        
        /// <summary>Company containing the order request.</summary>
        public company company_id { get; set; }
        /// <summary>Comment</summary>
        public string note { get; set; }
        /// <summary>Referenced BOQ.</summary>
        public boq boq_id { get; set; }
        /// <summary>Preferred supplier related to the BOQ.</summary>
        public supplier supplier_id { get; set; }
        /// <summary>Referenced commission.</summary>
        public c_incident commission_c_incident_id { get; set; }
        /// <summary>Delivery address</summary>
        public address delivery_address_id { get; set; }

        /// <summary>
        /// Realm stores the value only through mode_of_shipment_helper as the enum member name;
        /// this typed view is not persisted itself.
        /// </summary>
        [Ignored]
        public ModeOfShipmentType mode_of_shipment
        {
            get
            {
                // The stored name is parsed back into the enum; the false argument is passed
                // through to EnumParseName, so what a null or unknown name yields depends on that
                // helper.
                var retVal = Types.EnumParseName<ModeOfShipmentType>(mode_of_shipment_helper, false);
                return (retVal);
            }
            set
            {
                // Writes the enum member name, not its number, so renaming a member breaks parsing
                // of records already stored.
                mode_of_shipment_helper = value.ToString();
            }
        }

        /// <summary>Mode of shipment</summary>
        public string mode_of_shipment_helper { get; set; }

        /// <summary>
        /// Same pattern as mode_of_shipment: the persisted value lives in closed_state_helper as a
        /// name string.
        /// </summary>
        [Ignored]
        public ClosedStateType closed_state
        {
            get
            {
                // An empty or unrecognised closed_state_helper is resolved by EnumParseName, not
                // here.
                var retVal = Types.EnumParseName<ClosedStateType>(closed_state_helper, false);
                return (retVal);
            }
            set
            {
                // Stores the member name; keep enum names stable across releases.
                closed_state_helper = value.ToString();
            }
        }

        /// <summary>Activation status of the order request</summary>
        public string closed_state_helper { get; set; }

        public bool is_call_order { get; set; }
        /// <summary>Advisor</summary>
        public employee advisor_ref_id { get; set; }
        /// <summary>Remote database type of the referenced advisor.</summary>
        public string advisor_ref_db { get; set; }
        /// <summary>Remote table of the referenced advisor.</summary>
        public string advisor_ref_table { get; set; }
        /// <summary>Yes is preset when the order request has been cancel.</summary>
        public bool is_cancelled { get; set; }
        /// <summary>Order request&apos;s number</summary>
        public string s_order_number { get; set; }
        /// <summary>Expected delivery date</summary>
        public DateTimeOffset desired_delivery_date { get; set; }
        /// <summary>Date/time the entry was created.</summary>
        public DateTimeOffset create_date { get; set; }
        /// <summary>User id of the creator. (see =&gt; user.id)</summary>
        public user creator_user_id { get; set; }
        /// <summary>Indirectly user assigned address of the creator. (see =&gt; address.id)</summary>
        public address creator_address_id { get; set; }
        /// <summary>
        /// Kept separately from create_date so an edit on the device can be given its own
        /// timestamp.
        /// </summary>
        public DateTimeOffset app_modified_date { get; set; }
        /// <summary>Id of the delete journal if record is deleted whether the record was deleted in this db or in another db that is participating in the repcast. In a multi-tentant environment the table <see cref="Calnotor.ERP.Shared.TableDescriptions.delete_" />journal contains the records from all </summary>
        public delete_journal delete_journal_id { get; set; }
    }
}

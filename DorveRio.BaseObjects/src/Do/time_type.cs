/*
 * Realm-persisted time type whose enum-valued settings are stored as strings: each [Ignored] enum
 * property reads and writes a paired *_helper string column, which Realm does persist. Setters
 * store the enum member name through ToString(), and getters parse that name back with
 * Types.EnumParseName. The two nullable settings, required_acceptance and builtin_type, treat a
 * null or empty helper as no value. Plain bool flags such as is_for_wage are stored directly
 * without a helper.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using System;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
    public class time_type : RealmObject, IPublicTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region generic fields
        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string name { get; set; }
        #endregion

        /*****************/

        [Ignored]
        public IncidentTimeType incidentable
        {
            get
            {
                // Unlike required_acceptance and builtin_type, there is no empty check here, so a
                // null or empty helper, as on a new object, goes straight to Types.EnumParseName.
                return Types.EnumParseName<IncidentTimeType>(incidentable_helper, false);
            }
            set
            {
                incidentable_helper = value.ToString();
            }
        }

        /// <summary>
        /// Persisted backing column for incidentable; it holds the enum member name that the setter
        /// writes with value.ToString().
        /// </summary>
        public string incidentable_helper { get; set; }

        /*****************/

        [Ignored]
        public InvoicableTimeType invoicable
        {
            get
            {
                return Types.EnumParseName<InvoicableTimeType>(invoicable_helper, false);
            }
            set
            {
                invoicable_helper = value.ToString();
            }
        }

        public string invoicable_helper { get; set; }

        /*****************/

        [Ignored]
        public CustomerSignatureTimeType customer_signature
        {
            get
            {
                return Types.EnumParseName<CustomerSignatureTimeType>(customer_signature_helper, false);
            }
            set
            {
                customer_signature_helper = value.ToString();
            }
        }

        public string customer_signature_helper { get; set; }

        /*****************/

        public bool settlement_by_expense { get; set; }

        /*****************/

        [Ignored]
        public AcceptanceType? required_acceptance
        {
            get
            {
                // A null or empty helper returns null here instead of being passed to
                // EnumParseName.
                if(!String.IsNullOrEmpty(required_acceptance_helper))
                {
                    return Types.EnumParseName<AcceptanceType>(required_acceptance_helper, false);
                }
                return null;
            }
            set
            {
                // For a null value, Nullable ToString() returns an empty string, so clearing the
                // property stores "" and the getter above turns it back into null.
                required_acceptance_helper = value.ToString();
            }
        }

        public string required_acceptance_helper { get; set; }

        /*****************/

        [Ignored]
        public HandledAsTimeType handled_as
        {
            get
            {
                return Types.EnumParseName<HandledAsTimeType>(handled_as_helper, false);
            }
            set
            {
                handled_as_helper = value.ToString();
            }
        }

        public string handled_as_helper { get; set; }


        /*****************/

        public bool is_for_wage { get; set; }

        /*****************/

        public bool is_time_sheet { get; set; }

        /*****************/

        public bool can_all_day { get; set; }

        /*****************/

        public bool overtime_available { get; set; }

        /*****************/

        [Ignored]
        public TimeTypeBuiltinType? builtin_type
        {
            get
            {
                if(!String.IsNullOrEmpty(builtin_type_helper))
                {
                    return Types.EnumParseName<TimeTypeBuiltinType>(builtin_type_helper, false);
                }
                return null;
            }
            set
            {
                // Same round trip as required_acceptance: null is stored as an empty string and
                // read back as null.
                builtin_type_helper = value.ToString();
            }
        }

        public string builtin_type_helper { get; set; }

        /*****************/


        public delete_journal delete_journal_id { get; set; }

    }
}

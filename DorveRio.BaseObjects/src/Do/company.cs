using Realms;
using System;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;
using Calnotor.Common;

namespace DorveRio.Do
{
    /// <summary>
    /// A company (tenant) of the ERP; the records of ICompanyTable link to it.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class company : RealmObject, IPublicTable, ITableWithID, ITableObject
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        public address address_id { get; set; }

        /// <summary>
        /// Work value time in seconds.
        /// </summary>
        public int work_value_time { get; set; }

        /// <summary>
        /// Stored as its enum name in time_flow_signature_customer_required_helper.
        /// </summary>
        [Ignored]
        public ValidationImpactType time_flow_signature_customer_validation
        {
            get
            {
                Types.TryEnumParseName(time_flow_signature_customer_required_helper, true, out ValidationImpactType retval);
                return retval;
            }
            set
            {
                time_flow_signature_customer_required_helper = value.ToString();
            }
        }

        public string time_flow_signature_customer_required_helper { get; set; }

        /// <summary>
        /// Stored as its enum name in time_flow_customer_satisfaction_validation_helper.
        /// </summary>
        [Ignored]
        public ValidationImpactType time_flow_customer_satisfaction_validation
        {
            get
            {
                Types.TryEnumParseName(time_flow_customer_satisfaction_validation_helper, true, out ValidationImpactType retval);
                return retval;
            }
            set
            {
                time_flow_customer_satisfaction_validation_helper = value.ToString();
            }
        }

        public string time_flow_customer_satisfaction_validation_helper { get; set; }

        public string company_name { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}

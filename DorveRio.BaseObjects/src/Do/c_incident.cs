/*
 * A Realm-stored incident record that links a customer, addresses, a project, a service object and
 * request, offer and order records, and derives display text for lists from them. Acceptance,
 * finish and settlement states are stored as string helper columns and reached through ignored
 * enum properties that parse on every read and format on every write. The display properties are
 * computed on each access from stored fields and translations.
 */
using System;
using DorveRio.BaseObjects.Base;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using Calnotor;
using Calnotor.Common;
using Common = Calnotor.Common;
using DorveRio.BaseObjects.Translation;
using Realms;

namespace DorveRio.Do
{
    [Realms.Preserve(AllMembers = true)]
    public class c_incident : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithCreatorId, ITableWithNew, IEditableTable
    {
        /// <summary>
        /// Not stored by Realm; only code in the same assembly can set it.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #region Fields

        [Indexed]
        public long id { get; set; }
        [Indexed]
        public string uid { get; set; }
        /// <summary>
        /// Links to other Realm objects may be null; the display properties check project_id and
        /// service_object_id, but number_name reads customer_id without a check.
        /// </summary>
        public company company_id { get; set; }
        public customer customer_id { get; set; }
        public address_rel counterpart_address_rel_id { get; set; }
        public address manager_address_id { get; set; }
        public project project_id { get; set; }
        public c_request c_request_id { get; set; }
        public c_offer c_offer_id { get; set; }
        public c_order c_order_id { get; set; }
        [Indexed]
        public string number { get; set; } = string.Empty;

        /// <summary>
        /// Prefers the mobile number only while id is 0, e.g. id 0 with sccmobil_number "M-12"
        /// gives "M-12"; otherwise number is returned, even if it is empty.
        /// </summary>
        public string show_number
        {
            get
            {
                //offline Anlage im Mobile
                if (id == 0 && !string.IsNullOrEmpty(sccmobil_number))
                {
                    return sccmobil_number;
                }
                return number;
            }
        }

        /// <summary>
        /// Defaults to empty so that show_number falls back to number when no mobile number was
        /// set.
        /// </summary>
        public string sccmobil_number { get; set; } = string.Empty;

        /// <summary>
        /// Empty when no project is linked, which lets real_number skip its bracketed suffix.
        /// </summary>
        public string project_number
        {
            get
            {
                if (project_id != null)
                {
                    return $"{TranslationManager.GetTranslation(TranslationType.Common_Label_Project)}: {project_id.number}";
                }
                return string.Empty;
            }
        }

        public service_object_maintenance service_object_maintenance_id { get; set; }
        public service_object service_object_id { get; set; }
        /// <summary>
        /// An empty string when there is no service object, which turns the visibility flag below
        /// off.
        /// </summary>
        public string service_object_info => service_object_id == null ? "" : service_object_id.number_name;
        public bool service_object_info_visible => !string.IsNullOrEmpty(service_object_info);
        public string name { get; set; }
        /// <summary>
        /// Needs customer_id to be set, or reading this property throws.
        /// </summary>
        public string number_name => show_number + " " + customer_id.full_name;

        /// <summary>
        /// Appends the project text in brackets, e.g. "4711" with project "P-3" gives "4711 (" plus
        /// the translated label, ": P-3" and ")".
        /// </summary>
        public string real_number
        {
            get
            {
                var anumber = show_number;
                if (!string.IsNullOrEmpty(project_number))
                {
                    anumber += $" ({project_number})";
                }

                return anumber;
            }
        }

        public string customer_ref_number { get; set; }
        public string customer_commission { get; set; }
        public string subject { get; set; }

        /// <summary>
        /// The length test uses the trimmed subject, but the text is cut from the untrimmed one; a
        /// 60-character subject gives its first 50 characters plus "...".
        /// </summary>
        public string subject_info
        {
            get
            {
                if (!string.IsNullOrEmpty(subject))
                {
                    if (subject.Trim().Length > 50)
                    {
                        return subject.Substring(0, 50) + "...";
                    }
                    return subject;
                }
                return string.Empty;
            }
        }

        public string note { get; set; }
        public string reachable_phone { get; set; }
        public string reachable_when { get; set; }
        public DateTimeOffset? acquisition_date { get; set; }
        public address acquisition_address_id { get; set; }
        public address_rel delivery_address_rel_id { get; set; }
        
        /// <summary>
        /// Not stored; null when there is no delivery address relation.
        /// </summary>
        [Ignored]
        public address work_address_id => delivery_address_rel_id?.sub_address_id;

        public address_rel invoice_address_rel_id { get; set; }

        /// <summary>
        /// Finished or work done takes precedence over acceptance; any other state gives an empty
        /// label.
        /// </summary>
        public string closed_state
        {
            get
            {
                if (is_finished || work_done)
                {
                    return TranslationManager.GetTranslation(TranslationType.Control_State_Closed);
                }
                if (accept_state == AcceptanceType.Accepted)
                {
                    return TranslationManager.GetTranslation(TranslationType.Control_Stat_Accept);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Follows the same branches, in the same order, as closed_state, with the last color as
        /// the fallback.
        /// </summary>
        public string closed_state_color
        {
            get
            {
                if (is_finished || work_done)
                {
                    return "#4F8CC9";
                }
                if (accept_state == AcceptanceType.Accepted)
                {
                    return "#008000";
                }

                return "#E6E6E6";
            }
        }

        /// <summary>
        /// The parse result is discarded, so a null or unreadable helper yields whatever the parse
        /// leaves in ret; the setter stores the enum name.
        /// </summary>
        [Ignored]
        public AcceptanceType accept_state
        {
            get
            {
                Common.Types.TryEnumParseName(accept_state_helper, true, out AcceptanceType ret);
                return ret;
            }
            set
            {
                accept_state_helper = value.ToString();
            }
        }
        /// <summary>
        /// The stored column behind accept_state; writing it directly changes what accept_state
        /// returns.
        /// </summary>
        public string accept_state_helper { get; set; }

        public DateTimeOffset? accept_date { get; set; }
        public address accept_address_id { get; set; }

        /// <summary>
        /// Same string-backed pattern as accept_state, over finish_state_helper.
        /// </summary>
        [Ignored]
        public FinishStateType finish_state
        {
            get
            {
                Common.Types.TryEnumParseName(finish_state_helper, true, out FinishStateType ret);
                return ret;
            }
            set
            {
                finish_state_helper = value.ToString();
            }
        }
        public string finish_state_helper { get; set; }
        /// <summary>
        /// Together with work_done, drives closed_state and its color.
        /// </summary>
        public virtual bool is_finished { get; set; }
        public bool work_done { get; set; }
        /// <summary>
        /// An empty helper reads as null; setting null stores the empty string from
        /// Nullable.ToString, so null round-trips.
        /// </summary>
        [Ignored]
        public CIncidentSettlementType? settlement
        {
            get
            {
                if (!string.IsNullOrEmpty(settlement_helper))
                {
                    Common.Types.TryEnumParseName(settlement_helper, true, out CIncidentSettlementType ret);
                    return ret;
                }
                return null;
            }
            set
            {
                settlement_helper = value.ToString();
            }
        }
        public string settlement_helper { get; set; }
        public DateTimeOffset create_date { get; set; }
        public user creator_user_id { get; set; }
        public address creator_address_id { get; set; }
        public DateTimeOffset app_modified_date { get; set; }
        public bool is_archived { get; set; }
        public string article_ident_numbers { get; set; }
        public delete_journal delete_journal_id { get; set; }
        #endregion
    }
}

namespace DorveRio.Do
{
    using Realms;
    using DorveRio.BaseObjects.Base;
    using Calnotor.ERP.Shared;
    using Calnotor.TableObjects;
    using System;
    using System.Linq;

    using Calnotor.Common;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;

// CLASS AUTOMATICALLY GENERATED ON 08.10.2020 10:57:12 - DO NOT MODIFY BY HAND
#pragma warning disable 1587

/// <summary>
/// Sales quote
/// </summary>
    [Preserve(AllMembers = true, Conditional = false)]
    public class c_order : RealmObject, ICompanyTable
    {
        #region public properties

        #region id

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

        #region root_pos_id
        
        public Do.c_order_pos root_pos_id { get; set; }

        #endregion // root_pos_id

        #region c_incident_id

        public Do.c_incident c_incident_id { get; set; }

        #endregion // c_incident_id

        #region accept_state
        /// <summary>
        /// - NotEvaluated:
        /// - Evaluated:
        /// - ToAccept:
        /// - Accepted:
        /// - Rejected:
        /// </summary>
        [Ignored]
        public AcceptanceType accept_state
        {
    		// Realm does not store this enum, so it is derived on every read from
    		// accept_state_helper and is never persisted itself.
    		get {
				//Parse value from accept_state_helper to prevent, crash if NotDefined or not valid value
				AcceptanceType enumValue;
				// The success flag is discarded. Text that fails to parse yields whatever the
				// parser leaves in enumValue instead of throwing.
				Types.TryEnumParseName<AcceptanceType>(accept_state_helper, ignoreCase: true, enumValue: out enumValue);
                return enumValue;
            }
    		set {
                // The enum name is stored as text, for example "ToAccept". The getter matches it
                // ignoring case, so "toaccept" reads back the same.
                accept_state_helper = value.ToString();
            }
        }
		#endregion // accept_state

        #region accept_state_helper
        /// <summary>
        /// - NotEvaluated:
        /// - Evaluated:
        /// - ToAccept:
        /// - Accepted:
        /// - Rejected:
        /// </summary>
        public string accept_state_helper { get; set; }

		#endregion // accept_state_helper

        #region state_helper
        /// <summary>
        /// - NotEvaluated:
        /// - Evaluated:
        /// - ToAccept:
        /// - Accepted:
        /// - Rejected:
        /// </summary>
        public string state_helper
        {
            // This is computed only from accept_state, has no setter and is not stored. A quote
            // waiting for acceptance shows the translated label, and every other state shows an
            // empty string.
            get
            {

                    if (this.accept_state == AcceptanceType.ToAccept)
                    {
                        // The text depends on the translation currently loaded, so the same record
                        // can display differently per language.
                        return TranslationManager.GetTranslation(TranslationType.Control_Stat_Accept);
                    }
                    else
                    {
                        return string.Empty;
                    }

            }
        }

        #endregion // state_helper

        #region accept_date
        
        public System.DateTimeOffset? accept_date { get; set; }

        #endregion // accept_date

        #region accept_address_id
        
        public Do.address accept_address_id { get; set; }

        #endregion // accept_address_id

        #region number

        /// <summary>
        /// Indexed so that lookups by quote number stay fast. Realm does not make the index unique,
        /// so duplicate numbers are possible.
        /// </summary>
        [Indexed]
        public string number { get; set; }

        #endregion // number

        #region subject
        
        public string subject { get; set; }

        #endregion // subject

        #region note
        
        public string note { get; set; }

        #endregion // note

        #region boq_id
        
        /// <summary>
        /// A null value means the quote has no linked bill of quantities. Realm relationships are
        /// nullable.
        /// </summary>
        public Do.boq boq_id { get; set; }

        #endregion // boq_id

        #region closed_state
        /// <summary>
        /// - NotClosed:
        /// - Open: Open
        /// - ClosedByOwner: Closed by owner
        /// - OneSidedClosed: One sided closed
        /// - ClosedByCheckOut: Closed by check out
        /// - ClosedByComplaint: Closed by complaint
        /// </summary>
        [Ignored]
        public ClosedStateType closed_state
        {
    		// This works like accept_state: it is read from closed_state_helper and is not
    		// persisted.
    		get {
				//Parse value from closed_state_helper to prevent, crash if NotDefined or not valid value
				ClosedStateType enumValue;
				// The parse result is ignored here as well. Unknown text falls back to the
				// parser's out value rather than failing the read.
				Types.TryEnumParseName<ClosedStateType>(closed_state_helper, ignoreCase: true, enumValue: out enumValue);
                return enumValue;
            }
    		set {
                // Assigning the enum overwrites the stored text with its name, for example
                // "ClosedByOwner".
                closed_state_helper = value.ToString();
            }
        }
		#endregion // closed_state

        #region closed_state_helper
        /// <summary>
        /// - NotClosed:
        /// - Open: Open
        /// - ClosedByOwner: Closed by owner
        /// - OneSidedClosed: One sided closed
        /// - ClosedByCheckOut: Closed by check out
        /// - ClosedByComplaint: Closed by complaint
        /// </summary>
        public string closed_state_helper { get; set; }

		#endregion // closed_state_helper

        #region create_date
        
        public System.DateTimeOffset create_date { get; set; }

        #endregion // create_date

        #region creator_user_id
        
        public Do.user creator_user_id { get; set; }

        #endregion // creator_user_id

        #region app_modified_date
        
        /// <summary>
        /// Unlike accept_date, these dates are non-nullable, so an unset value holds
        /// default(DateTimeOffset) rather than null.
        /// </summary>
        public System.DateTimeOffset app_modified_date { get; set; }

        #endregion // app_modified_date

        #region delete_journal_id
        
        public Do.delete_journal delete_journal_id { get; set; }

        #endregion // delete_journal_id

        #endregion // public properties

        #region Custom code after

        /// <summary>
        /// This is marked Ignored so Realm does not try to persist it. It stays null until set from
        /// inside the assembly and is lost when the object is reloaded.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        #endregion
    }

}

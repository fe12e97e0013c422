/*
 * Defines a Realm-persisted link between a parent address and a sub-address, with the relation
 * kind kept as text in rel_type_helper. The unpersisted rel_type property parses that text into a
 * nullable enum, and rel_type_helper_name turns it into a translated label through
 * AddressRelHelper. AddressRelHelper also maps a translated label back to the enum, so both of its
 * methods must use the same translation keys for a label to round-trip.
 */
using Realms;
using System;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Do
{
    [Preserve(true, false)]
    public class address_rel : RealmObject, IPublicTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
    {
        [Ignored]
        public ITableRepository Repository
        {
            get;
            internal set;
        }

        [Indexed]
        public Int64 id { get; set; }
        [Indexed]
        public String uid { get; set; }

        public String parent_ref_db { get; set; }
        public String parent_ref_table { get; set; }
        public address parent_ref_id { get; set; }

        public address sub_address_id { get; set; }

        [Ignored]
        public AddressRelationType? rel_type
        {
            get
            {
                // A null or empty helper string yields null rather than a default enum value, so
                // callers can tell an unset relation from a set one.
                if (!String.IsNullOrEmpty(rel_type_helper))
                {
                    AddressRelationType type;
                    Calnotor.Common.Types.TryEnumParseName<AddressRelationType>(rel_type_helper, true, out type);
                    return type;
                }
                else
                    return null;
            }
            set
            {
                // Assigning null stores an empty string, because ToString on an empty nullable
                // returns "", and the getter then reads that back as null.
                rel_type_helper = value.ToString();
            }
        }
        public String rel_type_helper { get; set; }

        public string rel_type_helper_name
        {
            get
            {
                // The raw string is checked first so rel_type.Value is only read when the getter
                // has a value to return.
                if (String.IsNullOrEmpty(rel_type_helper))
                    return String.Empty;
                else
                    return AddressRelHelper.GetStringAddressRelType(rel_type.Value);
            }
        }
        public Boolean is_primary { get; set; }

        public DateTimeOffset create_date { get; set; }
        public user creator_user_id { get; set; }
        public DateTimeOffset app_modified_date { get; set; }
        public delete_journal delete_journal_id { get; set; }
    }

    public static class AddressRelHelper
    {
        /// <summary>
        /// GETS THE STRING VALUE FROM ENUM ADDRESS RELATION TYPE
        /// </summary>
        public static String GetStringAddressRelType(AddressRelationType relType)
        {            
            switch(relType)
            {
                case AddressRelationType.delivery:
                    return TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Delivery);
                case AddressRelationType.project:
                    return TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Project);
                case AddressRelationType.billing:
                    return TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Billing);
                case AddressRelationType.serviceObject:
                    return TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_ServiceObject);
                // Any value without its own case, including contact, falls back to the contact
                // label.
                default:
                    return TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Contact);
            }
        }

        /// <summary>
        /// GETS THE ENUM OF ADDRESS RELATION TYPE FROM A STRING
        /// </summary>
        public static AddressRelationType GetAddressRelationType(String relType)
        {
            // Compares the input with the text TranslationManager returns at call time, so only an
            // exact match selects a kind, and anything unmatched, including null, becomes contact.
            if (relType == TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Delivery))
                return AddressRelationType.delivery;
            if (relType == TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Project))
                return AddressRelationType.project;
            if (relType == TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_Billing))
                return AddressRelationType.billing;
            if (relType == TranslationManager.GetTranslation(TranslationType.Common_AddressRelationType_ServiceObject))
                return AddressRelationType.serviceObject;

            return AddressRelationType.contact;
        }
    }
}

/*
 * Reads and writes address_contact records through the shared database repository. All() hides
 * soft-deleted rows, meaning those with delete_journal_id set, and every other query here builds
 * on it. GetAllContactsList collects the contacts of an address and of its related sub-addresses
 * without duplicates. GetContactEMailList filters that list down to email data. RemoveErrorContact
 * and SaveContactEMail each write inside a transaction of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.Common;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
    public static class AddressContactRepository
    {
        public static IQueryable<address_contact> All()
        {
            return CommonSettings.DbRepository.All<address_contact>().Where(a => a.delete_journal_id == null);
        }

        /// <summary>
        /// Contacts whose id is still 0 are the ones selected for pushing. RemoveErrorContact
        /// narrows the same id 0 condition to rows that also have no uid.
        /// </summary>
        public static IQueryable<address_contact> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public static void RemoveErrorContact()
        {
            var dataToDelete = All().Where(a => a.id == 0 && string.IsNullOrEmpty(a.uid));

            // Checking Any first avoids opening a write transaction when nothing matches. When
            // something does match, all removals commit together.
            if (dataToDelete.Any())
            {
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (var obj in dataToDelete)
                    {
                        CommonSettings.DbRepository.Remove(obj);
                    }
                    trans.Commit();
                }
            }
        }

        public static IQueryable<address_contact> GetContact(address addressId)
        {
            return All().Where(a => a.address_id == addressId);
        }
        /// <summary>
        /// Results come in this order: query matches for the address, then its own
        /// address_contact_list, then for each relation the sub-address's query matches and list.
        /// IndexOf uses the element's equality, so a contact found both by the query and in the
        /// list is added once. Each insert scans the list linearly.
        /// </summary>
        public static List<address_contact> GetAllContactsList(address addressId)
        {
            var resultList = new List<address_contact>();
            foreach (var contact in GetContact(addressId))
            {
                resultList.Add(contact);
            }
            foreach (var contact in addressId.address_contact_list)
            {
                if (resultList.IndexOf(contact) <= -1)
                {
                    resultList.Add(contact);
                }
            }
            //check each address rel
            foreach (var rel in RepositoryItem.AddressRel.GetAddressRels(addressId))
            {
                foreach (var contact in GetContact(rel.sub_address_id))
                {
                    if (resultList.IndexOf(contact) <= -1)
                    {
                        resultList.Add(contact);
                    }
                }
                foreach (var contact in rel.sub_address_id.address_contact_list)
                {
                    if (resultList.IndexOf(contact) <= -1)
                    {
                        resultList.Add(contact);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Returns null, not an empty list, when no contact has type_helper "email", so callers
        /// must check for null.
        /// </summary>
        public static List<string> GetContactEMailList(address addressId)
        {
            var type = "email";
            var contactList = GetAllContactsList(addressId).Where(a => a.type_helper == type);
            List<string> emailList = null;
            if (contactList.Any())
            {
                emailList = new List<string>();
                foreach (var item in contactList)
                {
                    emailList.Add(item.data);
                }
            }
            return emailList;
        }

        /// <summary>
        /// Adds an email contact only when the address has none with the same data. Only the
        /// address's direct contacts are checked, not those of related addresses. With a null or
        /// empty email the lookup is skipped, so a new contact is saved on every call.
        /// </summary>
        public static void SaveContactEMail(address addressId, string email, string noteInfo = "TELRIRIX-Mobil")
        {
            address_contact foundContact = null;
            if (!String.IsNullOrEmpty(email))
            {
                var type = "email";
                foundContact = GetContact(addressId).FirstOrDefault(a => a.type_helper == type && a.data == email);
            }
            if (foundContact == null)
            {
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.SaveObj(new address_contact
                    {
                        type = AddressContactType.EMail,
                        data = email,
                        address_id = addressId,
                        note = noteInfo
                    });
                    trans.Commit();
                }
            }
        }


    }



}

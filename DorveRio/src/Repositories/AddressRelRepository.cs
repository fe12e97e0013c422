/*
 * Reads address relations from the shared database; each one links a parent address
 * (parent_ref_table "address", parent_ref_id) to a sub address. Each lookup starts from All, so
 * rows with a delete_journal_id never appear. Queries run either from a customer's address down to
 * its relations, or from a sub address back to the relation that holds it. Search narrows a
 * customer's relations by filter and then by words matched in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
    public class AddressRelRepository : IPageRepository<address_rel>
    {
        public IQueryable<address_rel> All()
        {
            return CommonSettings.DbRepository.All<address_rel>().Where(a => a.delete_journal_id == null);
        }

        /// <summary>
        /// Rows whose id is still 0.
        /// </summary>
        public IQueryable<address_rel> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public IQueryable<address_rel> Search(SearchContext context)
        {
            // A null context or a missing customer gives an empty result; a non-null AdditionalObj
            // of any other type throws on this cast.
            var customerObj = (customer)context?.AdditionalObj;
            if(customerObj != null)
            {
                var resultQuery = GetAddressRels(customerObj.address_id);

                if(context.Filters != null)
                {
                    resultQuery = ((AddressRelFilterContext)context.Filters).ApplyFilter(resultQuery);
                }

                if (!string.IsNullOrEmpty(context.SearchText))
                {
                    // Text such as "Main 1010" is split into words, and each word adds one more
                    // filter, so a row must match all of them.
                    var splitWordsArr = HelperClass.GetSplitWord(context.SearchText, true);

                    // From here on, filtering runs on loaded objects using case-insensitive
                    // Contains, and the result is wrapped back into an IQueryable for callers.
                    IEnumerable<address_rel> localQuery = resultQuery.AsEnumerable();

                    foreach(var word in splitWordsArr)
                    {
                        // Every word must match at least one of name, street, zip code or city; a
                        // null field on the sub-address does not match.
                        localQuery = localQuery.Where(o => (o.sub_address_id.name != null && o.sub_address_id.name.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                        || (o.sub_address_id.street != null && o.sub_address_id.street.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                        || (o.sub_address_id.zipcode != null && o.sub_address_id.zipcode.Contains(word, StringComparison.OrdinalIgnoreCase))
                                                        || (o.sub_address_id.city != null && o.sub_address_id.city.Contains(word, StringComparison.OrdinalIgnoreCase)));

                    }
                    resultQuery = localQuery.AsQueryable();
                }

                return resultQuery;
            }

            return Enumerable.Empty<address_rel>().AsQueryable();
        }

        public address_rel GetAddressRel(Do.address addressId)
        {
            // Looks from the child side: the relation in which the given address is the sub
            // address, or null if there is none.
            return All().Where(a => a.parent_ref_table == "address" && a.sub_address_id == addressId).FirstOrDefault();
        }
        public address_rel GetAddressRel(Do.address customerAddressId, AddressRelationType relType)
        {

            // Compared with the enum name stored in rel_type_helper; for example, Delivery matches
            // the string "Delivery".
            var relTypeString = relType.ToString();
            return GetAddressRels(customerAddressId).Where(a => a.rel_type_helper == relTypeString).FirstOrDefault();
        }

        public IQueryable<address_rel> GetAddressRels(Do.address addressId)
        {
            return All().Where(a => a.parent_ref_table == "address" && a.parent_ref_id == addressId);
        }

        public string GetFirstAddressRelFullName(Do.address addressId)
        {
            // No ordering is applied, so which relation counts as first is left to the store; with
            // no relation, the address's own full name is used.
            var primaryAddressRel = GetAddressRels(addressId).FirstOrDefault();

            if (primaryAddressRel != null)
            {
                return primaryAddressRel.sub_address_id.full_name;
            }
            else
            {
                return addressId.full_name;
            }
        }
        public string GetObjectValue(object objectInfo)
        {
            // Null when the relation has no sub address.
            return ((address_rel)objectInfo).sub_address_id?.name;
        }


        public IQueryable<address_rel> GetCustomerAddressRel(customer customerObject)
        {
            if (customerObject != null)
            {
                var addrId = customerObject.address_id;
                var addr_project = AddressRelationType.Project.ToString();
                var addr_delivery = AddressRelationType.Delivery.ToString();
                var addr_service = AddressRelationType.Service.ToString();

                // Unlike GetAddressRels, this does not check parent_ref_table; only Project,
                // Delivery and Service relations are returned, and a null customer yields an empty
                // list.
                return All().Where(t => t.parent_ref_id == addrId
                            && (t.rel_type_helper == addr_project
                            || t.rel_type_helper == addr_delivery
                            || t.rel_type_helper == addr_service));
            }

            return new List<address_rel>().AsQueryable();
        }

        public string GetAddressRelType(Do.address addressId)
        {
            var addrRelType = AddressRelationType.Other;
            var person = GetAddressRel(addressId);
            // The non-empty helper string only gates the lookup; the numeric rel_type is what gets
            // cast to the enum, and without a relation the type stays Other.
            if (person != null && !string.IsNullOrEmpty(person.rel_type_helper))
                addrRelType = (AddressRelationType)person.rel_type;

            return AddressRelHelper.GetStringAddressRelType(addrRelType);
        }
    }
}

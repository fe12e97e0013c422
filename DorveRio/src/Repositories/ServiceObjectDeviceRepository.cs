/*
 * Serves service_object_device records from the shared store, hiding rows with a
 * delete_journal_id. Search can narrow to one service_object passed as the context's additional
 * object, then keeps devices whose name or ident number contains every typed word, and always
 * sorts by name.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
    public class ServiceObjectDeviceRepository : IPageRepository<service_object_device>
    {
        public IQueryable<service_object_device> All()
        {
            return CommonSettings.DbRepository.All<service_object_device>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<service_object_device> Search(SearchContext context)
        {
            var query = All();
            if(context?.AdditionalObj != null)
            {
                // Only a service_object narrows the list; an additional object of any other type
                // is ignored and all devices stay.
                var obj = context?.AdditionalObj as service_object;
                if (obj != null)
                {
                    query = query.Where(a => a.service_object_id == obj);
                }
            }
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                // Words are chained as separate filters, so every word must appear in the name or
                // the ident number, ignoring case.
                var array = HelperClass.GetSplitWord(context.SearchText, true);
                foreach (var item in array)
                {
                    query = query.Where(o => (o.name != null && o.name.Contains(item, StringComparison.OrdinalIgnoreCase))
                            || (o.ident_number != null && o.ident_number.Contains(item, StringComparison.OrdinalIgnoreCase)));
                }
            }
            // The ordering applies in every case, with or without search text or a parent object.
            return query.OrderBy(o => o.name);
        }

        public IQueryable<service_object_device> GetAllServiceObjectDevice(service_object serviceObj)
        {
            // Devices are matched to the given service object by reference to the linked object.
            return All().Where(a => a.service_object_id == serviceObj);
        }

        public string GetObjectValue(object objectInfo)
        {
            var serviceObject = objectInfo as service_object_device;
            return serviceObject.name;
        }

    }
}

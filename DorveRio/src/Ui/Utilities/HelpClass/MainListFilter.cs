/*
 * Filters a ListView's rows by a search term. The generic type T chooses which entity type
 * rowItemList holds and which of its fields are searched. The query is loaded into a list, and
 * ItemsSource is replaced with the matching rows. The list view is disabled while the source is
 * swapped and enabled again afterwards.
 */
using System.Linq;
using DorveRio.Do;
using Xamarin.Forms;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Utilities.HelpClass
{
    public class MainListFilter<T> where T : class, ITableObject
    {
        /// <summary>
        /// rowItemList must be an IQueryable of T, because the as-cast to a wrong type yields null
        /// and ToList then throws; filterterm must be non-null. For a T other than the four handled
        /// types, ItemsSource is left as it was.
        /// </summary>
        public static void Filter(ListView listView, IQueryable rowItemList, string filterterm)
        {
            // The term is lowercased once. Fields lowercased before Contains match regardless of
            // case, while fields compared as stored match only where their letters are already
            // lowercase.
            string search = filterterm.ToLower();
            listView.IsEnabled = false;
            if (typeof(T).Equals(typeof(article)))
            {
                var items = (rowItemList as IQueryable<article>).ToList();

                // Where is deferred, so the predicate runs whenever the ListView enumerates
                // ItemsSource, over the already-loaded list. && binds tighter than ||, so each
                // null check guards only its own field.
                listView.ItemsSource = items.Where(o => o.number.ToLower().Contains(search) ||
                                                        o.rich_text_id1 != null && o.rich_text_id1.ToLower().Contains(search) ||
                                                        o.searchkey != null && o.searchkey.ToLower().Contains(search));
            }
            else if (typeof(T).Equals(typeof(customer)))
            {
                var items = (rowItemList as IQueryable<customer>).ToList();

                listView.ItemsSource = items.Where(o => o.number != null && o.number.Contains(search) || 
                                                        o.sccmobil_number != null && o.sccmobil_number.Contains(search) ||
                                                        o.address_id.name.ToLower().Contains(search));
            }
            else if (typeof(T).Equals(typeof(c_incident)))
            {
                var items = (rowItemList as IQueryable<c_incident>).ToList();

                listView.ItemsSource = items.Where(o => o.number.Contains(search) ||
                                                        (o.customer_id != null && o.customer_id.address_id != null && o.customer_id.address_id.full_name.ToLower().Contains(search)));
            }
            else if (typeof(T) == typeof(scheduler_appointment))
            {
                var items = (rowItemList as IQueryable<scheduler_appointment>).ToList();

                // An appointment matches on the incident number, the customer number or the real
                // customer's full name, each only when that reference is set.
                listView.ItemsSource = items.Where(o => o.c_incident_id != null && o.c_incident_id.number.Contains(search) ||
                                                        o.customer_id != null && o.customer_id.number.Contains(search) ||
                                                        o.real_customer_id != null && o.real_customer_id.address_id.full_name.ToLower().Contains(search));
            }
            listView.IsEnabled = true;
        }
    }
}

/*
 * Lists non-deleted appointment categories that have names, filters them by words and resolves an
 * appointment's category to its name.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using System.Linq.Expressions;
using Realms;

namespace DorveRio.Repositories
{
    public class SchedulerCategoryRepository : IPageRepository<scheduler_category>
    {
        public IQueryable<scheduler_category> All()
        {
            return CommonSettings.DbRepository.All<scheduler_category>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<scheduler_category> Search(SearchContext context)
        {
            // Categories without a name are left out, so the Contains filter and the sort by name
            // never meet null.
            IQueryable<scheduler_category> result = All().Where(a => a.name != null);
            if (!String.IsNullOrEmpty(context?.SearchText))
            {
                String[] helper = HelperClass.GetSplitWord(context.SearchText, true);
                for (int i = 0; i < helper.Length; i++)
                {
                    // Copied so each deferred filter keeps its own word; a category must contain
                    // every word, ignoring case.
                    String word = helper[i];
                    Expression<Func<scheduler_category, bool>> filterExpr = o =>
                        o.name.Contains(word, StringComparison.OrdinalIgnoreCase);
                    result = result.Where(filterExpr);
                }
            }
            return result.OrderBy(a => a.name);
        }

        public String GetCategoryName(scheduler_appointment appointmentObject)
        {
            if (appointmentObject.scheduler_category_id == null)
            {
                return String.Empty;
            }
            // Looks the category up by id in the non-deleted set, so a deleted or unknown category
            // gives an empty string, the same as a missing one.
            scheduler_category appCategory = All().Where(s => s.id == appointmentObject.scheduler_category_id.id).FirstOrDefault();
            if(appCategory != null)
            {
                return appCategory.name;
            }
            else
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// objectInfo must be a scheduler_category.
        /// </summary>
        public String GetObjectValue(object objectInfo)
        {
            return (objectInfo as scheduler_category).name;
        }
    }
}

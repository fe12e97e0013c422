/*
 * Serves signature_failure_reason records from the shared store through All, which hides rows with
 * a delete_journal_id. Search keeps the reasons whose description contains every typed word,
 * ignoring case, and returns them unsorted; GetObjectValue shows the description.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Linq;
using Realms;

namespace DorveRio.Repositories
{
    public class SignatureFailureReasonRepository : IPageRepository<signature_failure_reason>
    {
        public IQueryable<signature_failure_reason> All()
        {
            return CommonSettings.DbRepository.All<signature_failure_reason>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<signature_failure_reason> Search(SearchContext context)
        {
            var query = All();
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                // Every word must appear in the description because the filters are chained one
                // per word.
                var array = HelperClass.GetSplitWord(context.SearchText, true);
                foreach (var item in array)
                {
                    query = query.Where(o => o.description.Contains(item, StringComparison.OrdinalIgnoreCase));
                }
            }
            // No ordering is applied, so the store's order is returned.
            return query;
        }

        public string GetObjectValue(object objectInfo)
        {
            var signatureFailurerReason = objectInfo as signature_failure_reason;
            return signatureFailurerReason.description;
        }
    }
}

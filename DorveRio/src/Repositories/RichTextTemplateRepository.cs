/*
 * Reads non-deleted rich text templates and searches them by template type and by words in the
 * name or id.
 */
using DorveRio.Common;
using DorveRio.Do;
using System.Linq;
using System.Linq.Expressions;
using System;
using DorveRio.Ui.Utilities.HelpClass;
using Realms;

namespace DorveRio.Repositories
{
    public class RichTextTemplateRepository : IPageRepository<rich_text_template>
    {
        public IQueryable<rich_text_template> All()
        {
            return CommonSettings.DbRepository.All<rich_text_template>().Where(a => a.delete_journal_id == null);
        }

        public IQueryable<rich_text_template> Search(SearchContext context)
        {
            IQueryable<rich_text_template> result = All();
            if (!result.Any())
            {
                return result;
            }
            // AdditionalObj carries the template type and must be a string or null, since the
            // direct cast of any other type throws. With no type, the search text is ignored and
            // every non-deleted template, groups included, is returned.
            var template_type_helper = (String)(context?.AdditionalObj);
            if (!String.IsNullOrEmpty(template_type_helper))
            {
                result = result.Where(a=>a.template_type_helper == template_type_helper && a.is_group == false);
                if (!String.IsNullOrEmpty(context?.SearchText))
                {
                    String[] helper = HelperClass.GetSplitWord(context.SearchText, true);
                    for (int i = 0; i < helper.Length; i++)
                    {
                        // Copying into word gives each deferred lambda its own value, where
                        // capturing i would read it after the loop ends. Each word adds a Where,
                        // so a template must match all words, each in the name or the id.
                        String word = helper[i];
                        Expression<Func<rich_text_template, bool>> filterExpr = o =>
                            o.name.Contains(word, StringComparison.OrdinalIgnoreCase) || o.rich_text_id.Contains(word, StringComparison.OrdinalIgnoreCase);
                        result = result.Where(filterExpr);
                    }
                }
            }
            
            return result;
        }

        public String GetObjectValue(object objectInfo)
        {
            return (objectInfo as rich_text_template).rich_text_id;
        }
    }
}

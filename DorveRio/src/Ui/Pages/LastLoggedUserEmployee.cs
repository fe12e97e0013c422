/*
 * Resolves which employee record to use for the last logged-in user. When the repository returns
 * more than one record, an action sheet on the given page lists them by name and company, and the
 * picked record is returned. Otherwise the passed employee comes back unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using Calnotor.ERP.Shared;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace DorveRio.Ui.Pages
{
    public static class LastLoggedUserEmployee
    {
        public async static Task<DorveRio.Do.employee> GetEmployeeFromLastLoggedUser(TELRIRIXContentPage contentPage, employee employeeObj)
        {
            var emp = employeeObj;
            var person_list = RepositoryItem.Employee.FindLastLoggedUser().ToList();
            // With zero or one match the choice is skipped and employeeObj is returned as is, even
            // if that single match is a different record.
            if (person_list.Any() && person_list.Count() > 1)
            {
                // zeig mir die auswahl
                List<string> user_list = new List<string>();
                foreach (employee user in person_list)
                {
                    // Each label is the employee's name followed by the company's name in
                    // brackets; labels keep the order of person_list, which the index lookup below
                    // relies on.
                    user_list.Add($"{user.address_id.full_name} ({user.company_id?.address_id.full_name})");
                }
                var result = await ((Page)contentPage).DisplayActionSheet(TranslationManager.GetTranslation(TranslationType.ChoiceWorker), TranslationManager.GetTranslation(TranslationType.CancelLabel), null, user_list.ToArray());
                if (result == TranslationManager.GetTranslation(TranslationType.CancelLabel))
                {
                    // Null tells the caller the choice was cancelled, as opposed to the
                    // employeeObj fallback.
                    return null;// abgebrochen
                }
                else
                {
                    // IndexOf returns the first equal label, so two employees with identical
                    // labels resolve to the first one; an answer not in the list (-1) keeps
                    // employeeObj.
                    var user_index = user_list.IndexOf(result);
                    if (user_index > -1)
                    {
                        emp = person_list.ElementAt(user_index);
                    }
                }
            }
            return emp;

        }
    }
}

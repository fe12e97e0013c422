/*
 * Checks that the logged-in employee belongs to a given company and shows an alert on the page
 * when not.
 */
using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Repositories;

using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Utilities
{
    public static class EmployeeCompany
    {
        public static bool IsEmployeeCompany(ContentPage page, Do.company companyId)
        {
            if (RepositoryItem.Employee.CurrentLoggedEmployee(companyId) != null)
            {
                return true;
            }

            // The alert is not awaited, so false returns while the alert is still showing; its
            // message text is fixed and not taken from TranslationManager.
            page.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint),
                                "Der Vorgang kann nicht bearbeitet werden." +
                                "\n" + "Der Monteur und der Vorgang" +
                                " müssen zu gleichen Mandant gehören.",
                              TranslationManager.GetTranslation(TranslationType.Ok));


            return false;
        }

    }
}

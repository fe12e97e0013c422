/*
 * Asks the user to confirm acceptance of an incident that is still waiting to be accepted and, on
 * a yes, updates its status through the incident repository; the returned flag tells the caller
 * whether that happened.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DorveRio.Repositories;
using Xamarin.Forms;
using static DorveRio.Common.Extensions;
using static DorveRio.Repositories.RepositoryItem;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;

namespace DorveRio.Ui.Pages
{
    public static class AcceptStateCIncident
    {
        public static async Task<bool> GetAcceptCIncidentStat(Do.c_incident cIncidentObj)
        {
            // Only incidents in the to_accept state show the dialog; any other state returns false
            // at once.
            if (cIncidentObj.accept_state == Calnotor.ERP.Shared.AcceptanceType.to_accept)
            {
                if (await UserDialogs.ConfirmAsync(TranslationManager.GetTranslation(
                        TranslationType.DorveRio_CINCIDENT_MESSAGE_ACCEPT)
                      , TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_QUESTION),
                        TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_YES),
                        TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_NO)))
                {
                    // The status changes only after a yes; a no leaves the incident untouched.
                    RepositoryItem.CIncident.SetCIncidentStatus(cIncidentObj);
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}

/*
 * Shows time-entry popups for a duration and reports the user's choice. ShowDurationEntry pushes a
 * TimeDialog and, through its DoGetTime and DoDelete callbacks, fills one shared static
 * DurationObject and hands it to the ChangedDuration subscriber. ShowGetDurationEntry instead
 * awaits a TaskCompletionSource, so the caller gets the chosen seconds, -1 for delete, or 0
 * otherwise. GetDuration turns an "h:m" text back into seconds.
 */
using System;
using System.Threading.Tasks;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Dialog;

using Calnotor.Common;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Common;

namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// Result passed to ChangedDuration: either a changed duration text, or a deletion flag, or
    /// neither.
    /// </summary>
    public class DurationObject
    {
        public bool HasChanged { get; set; }
        public bool IsDeleted { get; set; }
        public string Duration { get; set; }
    }

    public static class TimeFlowPosInfo
    {
        #region DurationEntry

        /// <summary>
        /// A single instance is shared by every ShowDurationEntry call and reset at the start of
        /// each one, so a subscriber that keeps it sees later changes.
        /// </summary>
        static DurationObject m_Duration = null;

        public static Action<DurationObject> ChangedDuration;

        /// <summary>
        /// Reads hours and minutes from the first two parts split at ':'. "1:30" gives 5400, and
        /// empty or null text gives 0.
        /// </summary>
        public static int GetDuration(string durationText)
        {
            if (string.IsNullOrEmpty(durationText))
                return 0;

            string[] arr = durationText.Split(':');
            var timeSpan = new TimeSpan(((int)Convert.ToInt16(arr[0])), ((int)Convert.ToInt16(arr[1])), 0);
            return ((int)timeSpan.FullSeconds());
        }

        static void InitializedDurationObject()
        {
            if (null == m_Duration)
                m_Duration = new DurationObject();

            m_Duration.HasChanged = false;
            m_Duration.IsDeleted = false;
            m_Duration.Duration = string.Empty;
        }

        /// <summary>
        /// Being async void, this returns once the popup is pushed, and results arrive only through
        /// ChangedDuration. The loading indicator ends with the using block, not when the dialog
        /// closes.
        /// </summary>
        public static async void ShowDurationEntry(ContentPage owner, string startTime, string endTime, string durationTime)
        {
            InitializedDurationObject();

            using (UserDialogs.Loading(TranslationType.AufRueckmeldungBearbeiten))
            {
                TimeDialog dialog = new TimeDialog(durationTime, TranslationManager.GetTranslation(TranslationType.Akzeptieren));
                dialog.HideNowButton();
                await owner.Navigation.PushPopupAsync(dialog, true);
                dialog.DoGetTime = async (hour, min) =>
                {
                    //Zeit mindestens 1 Minute
                    int time_duration = (hour * 3600) + (min * 60);
                    // Only values above 60 seconds are taken, so 0:01 (60) is ignored and nothing
                    // is raised.
                    if (time_duration > 60)
                    {
                        bool bReset = true;
                        // The reset question is asked only when both a start and an end time
                        // exist; otherwise the duration is taken directly.
                        if (!string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(endTime))
                            bReset = await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Uebernehmen), "Wollen Sie die Uhrzeit von bzw. Uhrzeit bis zurücksetzen und nur die Dauer erfassen?",
                                                                TranslationManager.GetTranslation(TranslationType.Ja), TranslationManager.GetTranslation(TranslationType.Nein));

                        if (bReset)
                        {
                            m_Duration.HasChanged = true;
                            m_Duration.Duration = Common.Utils.FormatSeconds(time_duration);
                            ChangedDuration?.Invoke(m_Duration);
                        }
                    }
                };

                // A delete leaves Duration empty and HasChanged false, so subscribers tell it
                // apart by IsDeleted.
                dialog.DoDelete = () =>
                {
                    m_Duration.IsDeleted = true;
                    ChangedDuration?.Invoke(m_Duration);
                };
            }
        }

        //Sätz User die Pause oder Nettozeit
        public static async Task<int> ShowGetDurationEntry(ContentPage owner, string duration)
        {
            // The popup callbacks complete this source. The method awaits it after the loading
            // block, so the caller resumes only once the user acts or the popup closes.
            int ret_duration = 0;
            var tcs = new TaskCompletionSource<int>();
            bool answered = false;

            using (UserDialogs.Loading(TranslationType.AufRueckmeldungBearbeiten))
            {
                TimeDialog dialog = new TimeDialog(duration, TranslationManager.GetTranslation(TranslationType.Akzeptieren));
                dialog.HideOkButton();
                await owner.Navigation.PushPopupAsync(dialog, true);
                dialog.DoGetTime = async (hour, min) =>
                {
                    answered = true;
                    //Zeit mindestens 1 Minute
                    var tmp = new TimeSpan(hour, min, 0);
                    // Any positive time triggers the question. Declining it, or entering 0:00,
                    // still completes with 0; for example, 1 h 15 min confirmed gives 4500.
                    if ((int)tmp.TotalSeconds > 0)
                    {
                        bool bReset = await owner.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Uebernehmen), "Wollen Sie die Uhrzeit von bzw. Uhrzeit bis zurücksetzen und nur die Dauer erfassen?",
                                                                TranslationManager.GetTranslation(TranslationType.Ja), TranslationManager.GetTranslation(TranslationType.Nein));
                        if (bReset)
                        {
                            ret_duration = (hour * 3600) + (min * 60);
                        }
                    }
                    // TrySetResult lets the first of the three completions (time, delete,
                    // disappearing) win; later ones are ignored.
                    tcs.TrySetResult(ret_duration);
                };

                dialog.DoDelete = () =>
                {
                    ret_duration = -1;
                    tcs.TrySetResult(ret_duration);
                };
                // Closing the dialog without a choice (close button, background) gives 0.
                dialog.Disappearing += (s, e) => { if (!answered) tcs.TrySetResult(0); };
            }
            ret_duration = await tcs.Task;
            return ret_duration;
        }
        #endregion
    }
}

/*
 * Shows one scheduler task in a popup. An inner frame is titled with the task's subject and filled
 * by SchedulerTaskHelper. Tapping it shows the task's completion status. That frame and this
 * dialog's close button sit inside a detail frame. The popup base wrapper comes from a fresh
 * PopupProvider instance, while the close button belongs to this dialog.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.SchedulerPage;
using DorveRio.Ui.Utilities;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;



using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;

namespace DorveRio.Ui.Dialog
{
    public class SchedulerTaskDialog : PopupProvider
    {
        public SchedulerTaskDialog(scheduler_task taskObj) : base(false)
        {
            this.SetCloseButtonText(TranslationManager.GetTranslation(TranslationType.CLOSE_STRING));

            // A null or empty subject yields an empty title; the second text is the translated
            // task label.
            TELRIRIXTitleFrame taskInfoFrame = new TELRIRIXTitleFrame(!string.IsNullOrEmpty(taskObj.subject) ? taskObj.subject : string.Empty, TranslationManager.GetTranslation(TranslationType.TASK_STRING));
            SchedulerTaskHelper.SetSchedulerTaskFrame(taskInfoFrame, taskObj);
            // A tap anywhere on the task frame passes this dialog and the task to
            // ShowCompletionStatus.
            taskInfoFrame.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer() { Command = new Xamarin.Forms.Command(() =>
            {
                SchedulerTaskHelper.ShowCompletionStatus(this, taskObj);
            })});

            TELRIRIXTitleFrame taskFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.DETAIL_STRING));

            Xamarin.Forms.StackLayout stackLayout = new Xamarin.Forms.StackLayout
            {
                Padding = new Xamarin.Forms.Thickness(0, 5, 0, 0),
                Spacing = 10,
                Children =
                {
                    taskInfoFrame,
                    this.CloseButton
                }
            };
            taskFrame.AddLayout(stackLayout);
            // The wrapper is built by a separate provider instance, but the close button inside it
            // is this dialog's own, so it acts on this popup.
            this.Content = new Xamarin.Forms.ContentView
            {
                Content = new PopupProvider(false).GetPopupBase(taskFrame)
            };
        }

    }
}

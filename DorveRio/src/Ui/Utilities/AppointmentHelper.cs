/*
 * Offers a popup to set an appointment's completion status, fills a titled frame with an
 * appointment's details, and stacks one such frame per appointment from a query.
 * ShowAppointmentDone writes the chosen status through the shared repository inside a write
 * transaction and then runs the caller's callback. GetLayout builds each frame through
 * RenderAppointmentInfoFrame and routes taps on it to a caller-supplied action.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    public static class AppointmentHelper
    {
        public static void ShowAppointmentDone(TELRIRIXContentPage PageOwner, scheduler_appointment schedulerAppointment, Action onSelected)
        {
            // Only the three translated option strings are offered, so the handler below can map a
            // selection back to a status by comparing it with those same translations.
            var dialog = new StringListDialog(new string[] { TranslationManager.GetTranslation(TranslationType.Open), TranslationManager.GetTranslation(TranslationType.Done), TranslationManager.GetTranslation(TranslationType.Abort) }, false, false, null);
            PageOwner.Navigation.PushPopupAsync(dialog);
            // The handler is attached after the popup is pushed. The push is not awaited, so this
            // line runs straight away rather than after the user picks.
            dialog.SelectedText = (txt) =>
            {
                // The chosen text is compared with appointment_status. When they are equal,
                // nothing is written and onSelected is not called.
                if (txt != schedulerAppointment.appointment_status)
                {
                    // The status change and the save share one transaction. Disposing it without
                    // reaching Commit leaves nothing persisted.
                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                    {
                        if (txt == TranslationManager.GetTranslation(TranslationType.Open))
                        {
                            schedulerAppointment.completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.open;
                        }
                        else if (txt == TranslationManager.GetTranslation(TranslationType.Done))
                        {
                            schedulerAppointment.completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.done;
                        }
                        else if (txt == TranslationManager.GetTranslation(TranslationType.Abort))
                        {
                            schedulerAppointment.completion_status = Calnotor.ERP.Shared.SchedulerCompletionStatusType.abort;
                        }

                        // A text that matches none of the three translations still reaches this
                        // save, with completion_status left as it was.
                        CommonSettings.DbRepository.SaveObj(schedulerAppointment);
                        trans.Commit();
                    }

                    // The callback runs only after the transaction block has been disposed, so the
                    // caller sees the committed state.
                    onSelected?.Invoke();
                }
            };
        }

        public static void RenderAppointmentInfoFrame(TELRIRIXTitleFrame appointmentInfoFrame, scheduler_appointment schedulerAppointment, bool withSubject = true)
        {
            // Clearing first lets the same frame be rendered again without rows piling up.
            appointmentInfoFrame.ClearContent();

            if (schedulerAppointment != null)
            {
                // The status row holds two labels, both tinted with appointment_status_color.
                // EndAndExpand pushes the status value to the right edge.
                var status = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal
                };
                status.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Status))
                {
                    TextColor = Color.FromHex(schedulerAppointment.appointment_status_color)
                });

                status.Children.Add(new TELRIRIXLabel(schedulerAppointment.appointment_status)
                {
                    TextColor = Color.FromHex(schedulerAppointment.appointment_status_color),
                    HorizontalOptions = LayoutOptions.EndAndExpand
                });

                string timeString = schedulerAppointment.local_start_date;
                // The end date appears only when it differs from the start. With start S, end E
                // and times A to B this gives "S - E / A - B", and with E equal to S it gives "S /
                // A - B".
                if (schedulerAppointment.local_end_date != schedulerAppointment.local_start_date)
                {
                    timeString += " - " + schedulerAppointment.local_end_date;
                }
                timeString += " / " + schedulerAppointment.start_time + " - " + schedulerAppointment.end_time;

                appointmentInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CreateDate), schedulerAppointment.create_date.ToDateFormat());
                appointmentInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Date) + " / " + TranslationManager.GetTranslation(TranslationType.Time), timeString);

                appointmentInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Location), schedulerAppointment.location);
                appointmentInfoFrame.AddLayout(status);

                if (withSubject)
                {
                    appointmentInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Subject), schedulerAppointment.subject);
                }

                // The colour box showing background_color appears only for appointments that have
                // a scheduler category.
                if (schedulerAppointment.scheduler_category_id != null)
                {
                    appointmentInfoFrame.SetHorizontalLayout(DataLayoutProvider.GetColorBoxView(schedulerAppointment.background_color));
                }

                appointmentInfoFrame.AddSeparator();
            }
            else
            {
                // A null appointment hides the frame. No branch here sets IsVisible back to true,
                // so a frame hidden this way stays hidden when later called with an appointment.
                appointmentInfoFrame.IsVisible = false;
            }
        }

        public static StackLayout GetLayout(IQueryable<scheduler_appointment> appList, Action<scheduler_appointment> OnclickAction)
        {
            StackLayout layout = new StackLayout()
            {
                Spacing = 5
            };

            // Each enumeration of appList runs the query, and one frame is built per returned
            // appointment.
            foreach (var item in appList)
            {
                TELRIRIXTitleFrame appointmentInfoFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Appointment), string.Empty);

                // Saved appointments (positive id) are labelled Edit. An id of zero or less is
                // treated as not yet stored and labelled New.
                if (item.id > 0)
                {
                    appointmentInfoFrame.SetFrameActionText(TranslationManager.GetTranslation(TranslationType.Edit));
                }
                else
                {
                    appointmentInfoFrame.SetFrameActionText(TranslationManager.GetTranslation(TranslationType.New));
                }

                appointmentInfoFrame.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(
                    () =>
                    {
                        // The loop variable is captured fresh on each iteration, so each frame
                        // passes its own appointment. The action is invoked without a null check,
                        // so OnclickAction must not be null.
                        OnclickAction.Invoke(item);
                    }
                    )
                });

                RenderAppointmentInfoFrame(appointmentInfoFrame, item);

                layout.Children.Add(appointmentInfoFrame);
            }

            return layout;
        }
    }
}

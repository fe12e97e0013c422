/*
 * Builds the scheduler task info block inside a TELRIRIXTitleFrame and handles changing a task's
 * completion status through a popup list. RenderTasktInfoFrame stores the frame and task in static
 * fields so RefreshTaskFrame can rebuild them after a status change. Because these fields are
 * static, only the most recently rendered frame and task are remembered. SetSchedulerTaskFrame
 * only appends lines, so callers clear the frame first when they redraw it.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages.SchedulerPage
{
    public static class SchedulerTaskHelper
    {
        /// <summary>
        /// Shared by all callers: set by RenderTasktInfoFrame and read by RefreshTaskFrame.
        /// </summary>
        static TELRIRIXTitleFrame m_TaskInfoFrame = null;
        static scheduler_task TaskObject = null;

        public static void RenderTasktInfoFrame(Page page, TELRIRIXTitleFrame taskInfoFrame, scheduler_task taskObj)
        {
            // A null frame does nothing and leaves the stored frame and task as they were.
            if (taskInfoFrame != null)
            {
                m_TaskInfoFrame = taskInfoFrame;
                TaskObject = taskObj;

                taskInfoFrame.ClearContent();

                if (taskObj != null)
                {
                    taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Name), taskObj.subject);

                    SetSchedulerTaskFrame(taskInfoFrame, taskObj);

                    //Ontap
                    taskInfoFrame.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() =>
                        {
                            // After a status change, the stored frame is redrawn from the stored
                            // task.
                            ShowCompletionStatus(page, taskObj, () => RefreshTaskFrame());
                        })
                    });
                }
                else
                {
                    // With no task, the frame is hidden instead of left empty.
                    taskInfoFrame.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Appends the date, priority, colored status, start and due dates, owner, link or
        /// customer, and description to the frame. Returns the same frame so the caller can add it
        /// to a layout directly.
        /// </summary>
        public static TELRIRIXTitleFrame SetSchedulerTaskFrame(TELRIRIXTitleFrame taskInfoFrame, scheduler_task taskObj)
        {
            StackLayout valueLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };
            // Both the caption and the status text use the task's hex status color.
            valueLayout.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.CompletionStatus)) { TextColor = Color.FromHex(taskObj.task_status_color) });
            valueLayout.Children.Add(new TELRIRIXLabel(taskObj.task_status) { TextColor = Color.FromHex(taskObj.task_status_color), HorizontalOptions = LayoutOptions.EndAndExpand });

            taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Date), taskObj.create_date.ToDateFormat());
            taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Priority), taskObj.importance.GetStringSchedulerTaskImportanceType());
            taskInfoFrame.AddLayout(valueLayout);

            // Missing start or due dates show as empty values.
            taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.StartDate), taskObj.start_date != null ? taskObj.start_date.Value.ToDateFormat() : string.Empty);
            taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.DueDate), taskObj.due_date != null ? taskObj.due_date.Value.ToDateFormat() : string.Empty);
            taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.SchedulerTaskAssignetToName), taskObj.owner_scheduler_resource_id?.name);

            // The incident link wins over the customer; when a task has neither, no line is added.
            if (taskObj.c_incident_id != null)
            {
                taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Linkup), taskObj.linkup);
            }
            else if (taskObj.customer_id != null)
            {
                taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Customer), taskObj.customer_number_name);
            }

            taskInfoFrame.AddEmptyLine();
            // The comment heading has an empty value; the description follows as its own label.
            taskInfoFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.SchedulerTaskComment), "");

            taskInfoFrame.AddView(new TELRIRIXLabel(taskObj.description));

            taskInfoFrame.AddSeparator();

            return taskInfoFrame;
        }

        /// <summary>
        /// Does nothing until RenderTasktInfoFrame has stored both a frame and a task.
        /// </summary>
        static void RefreshTaskFrame()
        {
            if (m_TaskInfoFrame != null && TaskObject != null)
            {
                m_TaskInfoFrame.ClearContent();

                SetSchedulerTaskFrame(m_TaskInfoFrame, TaskObject);
            }

        }

        /// <summary>
        /// Offers three status texts and saves the matching enum value when the choice differs from
        /// completion_status_helper. The optional refresh callback redraws the caller's view
        /// afterwards.
        /// </summary>
        public static async void ShowCompletionStatus(Page page, scheduler_task taskObj, Action refresh = null)
        {
            StringListDialog stringSelect = new StringListDialog(new string[] { TranslationManager.GetTranslation(TranslationType.CompletionStatusNotStart),
            TranslationManager.GetTranslation(TranslationType.CompletionStatusInProgress),
            TranslationManager.GetTranslation(TranslationType.CompletionStatusFinished)}, false);

            await page.Navigation.PushPopupAsync(stringSelect);

            stringSelect.SelectedText = (string txt) =>
            {
                // Choosing the current status skips the write entirely.
                if (txt != taskObj.completion_status_helper)
                {
                    using (var t = CommonSettings.DbRepository.BeginWrite())
                    {
                        // Mapping: the not-started text gives NotStated, in-progress gives Open,
                        // and finished gives Finished. Any other text leaves completion_status
                        // unchanged, though the task is still saved.
                        if (txt == TranslationManager.GetTranslation(TranslationType.CompletionStatusNotStart)) { taskObj.completion_status = SchedulerCompletionStatusType.NotStated; }

                        else if (txt == TranslationManager.GetTranslation(TranslationType.CompletionStatusInProgress)) { taskObj.completion_status = SchedulerCompletionStatusType.Open; }

                        else if (txt == TranslationManager.GetTranslation(TranslationType.CompletionStatusFinished)) { taskObj.completion_status = SchedulerCompletionStatusType.Finished; }


                        CommonSettings.DbRepository.SaveObj(taskObj);
                        t.Commit();
                        // The refresh runs inside the using block, after Commit but before the
                        // transaction is disposed.
                        refresh?.Invoke();
                    }
                }
            };
        }
    }
}

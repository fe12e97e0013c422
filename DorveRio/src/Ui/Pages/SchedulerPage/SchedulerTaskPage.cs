/*
 * Shows scheduler tasks in one of two modes: a single given task, or all tasks of the incident
 * (or, without one, of the customer). RenderPage rebuilds the whole Content each time, which lets
 * it serve as the refresh callback for status changes and for the new or edit task page. Tasks
 * with id 0 open NewSchedulerTaskPage for editing when tapped. Other tasks open the completion
 * status popup from SchedulerTaskHelper.
 */
using System;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Utilities;
using DorveRio.Objects;
using DorveRio.BaseObjects;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SchedulerPage
{
    public class SchedulerTaskPage : TELRIRIXContentPage
    {
        /// <summary>
        /// The constructor arguments decide the mode: a task shows only that task, otherwise an
        /// incident is preferred over the customer.
        /// </summary>
        c_incident m_CIncidentObject = null;
        customer m_CustomerObject = null;
        scheduler_task m_TaskObject = null;

        public SchedulerTaskPage(c_incident incidentObj, customer customerObj = null, scheduler_task taskObj = null)
        {
            m_CIncidentObject = incidentObj;
            m_CustomerObject = customerObj;
            m_TaskObject = taskObj;

            RenderTitle(TranslationManager.GetTranslation(TranslationType.SchedulerTaskList));
            RenderToolbar();
            RenderPage();
        }

        #region Methods override Page
        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            StackLayout layout = new StackLayout();

            // Single-task mode: one frame whose tap changes the status and then re-renders.
            if(m_TaskObject != null)
            {
                TELRIRIXTitleFrame frame = new TELRIRIXTitleFrame(!String.IsNullOrEmpty(m_TaskObject.subject) ? m_TaskObject.subject : string.Empty, TranslationManager.GetTranslation(TranslationType.SchedulerTask));

                frame.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => {
                        SchedulerTaskHelper.ShowCompletionStatus(this, m_TaskObject, () => RenderPage());
                    })
                });

                layout.Children.Add(SchedulerTaskHelper.SetSchedulerTaskFrame(frame, m_TaskObject));
            }
            else
            {
                IQueryable<scheduler_task> SchedulerTaskList = null;

                if (m_CIncidentObject != null)
                {
                    // The incident's tasks are used whenever an incident is set; the customer's
                    // tasks only when it is null.
                    SchedulerTaskList = RepositoryItem.SchedulerTask.GetAllIncidentTask(m_CIncidentObject);
                }
                else
                {
                    SchedulerTaskList = RepositoryItem.SchedulerTask.GetAllCustomerTask(m_CustomerObject);
                }

                // An empty result shows one frame with an italic no-tasks notice in place of the
                // list.
                if (SchedulerTaskList.Count() == 0)
                {
                    TELRIRIXTitleFrame titleFrame2 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.NoEntries), string.Empty);
                    titleFrame2.AddView(new TELRIRIXLabel("", false, false) { Text = TranslationManager.GetTranslation(TranslationType.NoTaskFound), FontAttributes = FontAttributes.Italic });
                    titleFrame2.AddSeparator();

                    layout.Children.Add(titleFrame2);
                }
                else
                {
                    foreach (scheduler_task item in SchedulerTaskList)
                    {
                        // A task without a subject gets an empty frame title.
                        TELRIRIXTitleFrame titleFrame = new TELRIRIXTitleFrame(!String.IsNullOrEmpty(item.subject) ? item.subject : string.Empty, TranslationManager.GetTranslation(TranslationType.SchedulerTask));

                        SchedulerTaskHelper.SetSchedulerTaskFrame(titleFrame, item);

                        // Tasks with id 0 go to the edit page; all others go straight to the
                        // status popup.
                        if(item.id == 0)
                        {
                            titleFrame.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = new Command(() => {
                                    ChangeSchedulerTaskStatus(item, null);
                                })
                            });
                        }
                        else
                        {
                            titleFrame.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = new Command(() => {
                                    SchedulerTaskHelper.ShowCompletionStatus(this, item, () => RenderPage());
                                })
                            });
                        }

                        layout.Children.Add(titleFrame);
                    }
                }
            }

            // The whole content is replaced, so each RenderPage call shows the current data.
            Content = new ScrollView { Content = layout };

        }


        public override void RenderToolbar()
        {
            // Toolbar item with an icon and order 2 that opens the page for a new task.
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.New),
                                             "control_toolbar_add.png",
                                             () => ShowAddNewSchedulerTask(),
                                             ToolbarItemOrder.Primary, 2));
        }

        #endregion

        /// <summary>
        /// Takes the task from sender; e is not used. A sender that is not a scheduler_task does
        /// nothing.
        /// </summary>
        void ChangeSchedulerTaskStatus(object sender, EventArgs e)
        {
            scheduler_task schedulerTaskObj = sender as scheduler_task;

            if (schedulerTaskObj != null)
            {
                if (schedulerTaskObj.id == 0)
                {
                    // The page gets the incident, customer and task, so the edit happens in the
                    // same context as this list.
                    NewSchedulerTaskPage newSchedulerTaskpage = new NewSchedulerTaskPage(m_CIncidentObject, m_CustomerObject, schedulerTaskObj);
                    PushPage(newSchedulerTaskpage);

                    // Both saving and deleting on the edit page re-render this list; the callbacks
                    // are set after the page is pushed.
                    newSchedulerTaskpage.DoSaveStatus = new Action( () => { RenderPage(); } );
                    newSchedulerTaskpage.DoDeleteStatus = new Action(() => { RenderPage(); });
                }
                else
                {
                    SchedulerTaskHelper.ShowCompletionStatus(this, schedulerTaskObj, () => RenderPage());
                }
            }
        }

        /// <summary>
        /// Opens NewSchedulerTaskPage with no task, and re-renders this list when it reports a
        /// save.
        /// </summary>
        void ShowAddNewSchedulerTask()
        {
            NewSchedulerTaskPage newSchedulerTaskpage = new NewSchedulerTaskPage(m_CIncidentObject, m_CustomerObject, null);
            PushPage(newSchedulerTaskpage);

            newSchedulerTaskpage.DoSaveStatus = new Action(() => { RenderPage(); });
        }


    }
}

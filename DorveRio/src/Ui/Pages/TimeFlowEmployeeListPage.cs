/*
 * Shows the time-flow entries of one employee as a tappable list and opens a detail page to view
 * an entry or add one. The constructor preselects the first record from the last-logged-user
 * lookup, then renders. RenderPage rebuilds the whole content from the repository for whichever
 * employee is currently selected. Tapping a row or the add button pushes a TimeFlowEmployeePage
 * and gives it a callback that re-renders this list. Adding repeats the action-sheet choice when
 * the last logged-in user maps to several employee records.
 */
using Acr.UserDialogs;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using static DorveRio.Ui.Utilities.HelpClass.HelperClass;

namespace DorveRio.Ui.Pages
{
    public class TimeFlowEmployeeListPage : TELRIRIXContentPage
    {
        #region private objects
        /// <summary>
        /// Selected employee here drives both the entries RenderPage loads and the employee handed
        /// to detail pages.
        /// </summary>
        private TELRIRIXSelectListObjectLayout<employee> m_UserName;

        /// <summary>
        /// Frame holding one row per time-flow entry; its add button starts ShowAddTimeFlowTime.
        /// </summary>
        private TELRIRIXHeaderChildFrame m_TimeAbsentList;
        #endregion

        public TimeFlowEmployeeListPage()
        {
            m_UserName = new TELRIRIXSelectListObjectLayout<employee>(TranslationManager.GetTranslation(TranslationType.UserName), TranslationManager.GetTranslation(TranslationType.NoSelection), "", true);
            m_UserName.SetToUnEnabled(false, false);

            m_TimeAbsentList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.TimeFlow_Header), null);
            m_TimeAbsentList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => { ShowAddTimeFlowTime(); })
            });

            // Only the first record is preselected; choosing among several happens only when
            // adding an entry.
            var person_list = RepositoryItem.Employee.FindLastLoggedUser();
            if (person_list.Any())
            {
                var employee = person_list.First();
                this.m_UserName.SetSelectedObject(employee, employee.address_id.full_name);
            }

            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.TimeFlow_Header));
            this.RenderToolbar();
            // Must come after the preselection, because RenderPage reads the selected employee to
            // load the entries.
            this.RenderPage();
        }

        public override void DisposePage()
        {
            this.m_UserName = null;
            this.m_TimeAbsentList = null;
        }

        public override void RenderPage()
        {
            // Cleared first because the detail-page callbacks call RenderPage again; without this,
            // rows would pile up on each refresh.
            m_TimeAbsentList.ClearContent();
            var lsEmployee = TimeFlowRepository.GetEmployeeTimeFlow(m_UserName.GetSelectedObject());
            if (lsEmployee.Any())
            {
                foreach (var item in lsEmployee)
                {
                    var sDate = "";
                    // The end date is appended only when it falls on a later calendar day than the
                    // start. For example, start and end on the same day show just the start, and
                    // so does an entry with no end date.
                    if (item.end_date.HasValue)
                        if (item.end_date.Value.Date > item.start_date.Date)
                            sDate = $" - {GetDayOfDate(item.end_date.Value)}{item.end_date.Value.ToDateFormat()}";

                    string line1 = $"{GetDayOfDate(item.start_date)}{item.start_date.ToDateFormat()}{sDate}";
                    // Reads as closed only for ClosedStateType.Closed; every other state shows as
                    // open.
                    string line2 = Utils.MergeBoolean(item.closed_state == Calnotor.ERP.Shared.ClosedStateType.Closed, TranslationType.Flex_Closed, TranslationType.Flex_Open);
                    StackLayout stLayout = DataLayoutProvider.GetHorizontalLayout(line1, line2);

                    this.m_TimeAbsentList.AddItems(false, stLayout);

                    // The entry is stored as binding context so the tap handler can get it back
                    // from the row without another lookup.
                    stLayout.BindingContext = item;
                    stLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => { OnTimeAbsentListTapped(stLayout, null); })
                    });
                }
                // Frame content is shown only when entries exist; with none, the frame stays in
                // its cleared state.
                this.m_TimeAbsentList.ShowFrameContent();
            }

            var stackLayout = new StackLayout()
            {
                Spacing = 0,
                Children = { this.m_UserName,
                             this.m_TimeAbsentList,
                             PageFooter.GetHomePageFooter()}
            };

            // Content is replaced on every render: the user selector, the list and the footer,
            // wrapped in a scroll view.
            Content = new ScrollView()
            {
                Content = stackLayout
            };
        }

        public override void RenderToolbar()
        {
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Takes the tapped row's time_flow from its binding context and opens it for the currently
        /// selected employee.
        /// </summary>
        private void OnTimeAbsentListTapped(object sender, System.EventArgs args)
        {
            var clickedLayout = (StackLayout)sender;
            if (clickedLayout != null)
            {
                var item = (time_flow)clickedLayout.BindingContext;
                if (item != null)
                {
                    var page = new TimeFlowEmployeePage(this.m_UserName.GetSelectedObject(), item);
                    PushPage(page);
                    // The callback is set after the push; the detail page calls it so this list
                    // reloads.
                    page.DoGetUpdateStatus = () => { this.RenderPage(); };
                }
            }
        }

        /// <summary>
        /// Starts from the selected employee. If the last logged-in user maps to more than one
        /// employee, one must be picked, and cancelling returns without opening a page.
        /// </summary>
        private async void ShowAddTimeFlowTime()
        {
            var emp = m_UserName.GetSelectedObject();
            var person_list = RepositoryItem.Employee.FindLastLoggedUser();
            if (person_list.Any())
            {
                if (person_list.Count() > 1)
                {
                    // zeig mir die auswahl
                    List<string> user_list = new List<string>();
                    foreach (employee user in person_list)
                    {
                        user_list.Add($"{user.address_id.full_name} ({user.company_id?.address_id.full_name})");
                    }
                    var result = await DisplayActionSheet("Die Adresse der Mitarbeiter befindet sich in mehrere Mandanten. Bitte wählen den richtigen Mitarbeiter aus.", TranslationManager.GetTranslation(TranslationType.CancelLabel), null, user_list.ToArray());
                    if (result == TranslationManager.GetTranslation(TranslationType.CancelLabel))
                    {
                        return;// abgebrochen
                    }
                    else
                    {
                        // Same first-match lookup as above; an answer not found keeps the selected
                        // employee.
                        var user_index = user_list.IndexOf(result);
                        if (user_index > -1)
                        {
                            emp = person_list.ElementAt(user_index);
                        }
                    }
                }
            }

            // Passing null instead of an existing entry is what sets this path apart from the tap
            // path in OnTimeAbsentListTapped.
            var page = new TimeFlowEmployeePage(emp, null);
            PushPage(page);
            page.DoGetUpdateStatus = () => { this.RenderPage(); };
        }
    }
}

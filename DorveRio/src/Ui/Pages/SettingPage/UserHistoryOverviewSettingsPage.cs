/*
 * Collects the start date for a user history view and opens UserHistoryPage for the last logged
 * user. The user is fixed at construction and shown read-only; only the date frame reacts to taps.
 * The date tap opens a calendar popup whose callback writes m_StartDate and its label. The toolbar
 * then passes the current m_StartDate and the user on.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Pages.EvaluationPage;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class UserHistoryOverviewSettingsPage : Extensions.TELRIRIXContentPage
    {
        private user m_UserObject;

        private DateTime m_StartDate;

        private TELRIRIXLabel m_DateLabel;
        private TELRIRIXLabel m_UserLabel;

        public UserHistoryOverviewSettingsPage() 
        {
            // DeviceConfig.LastLoggedUser must be non-null here, as its username fills the user
            // label.
            m_UserObject = DeviceConfig.LastLoggedUser;

            // Defaults to seven days back from now and keeps the time of day: run at 14:30 on the
            // 20th, it gives 14:30 on the 13th.
            m_StartDate = DateTime.Now.AddDays(-7d);

            m_DateLabel = new TELRIRIXLabel("", false, false) { Text = m_StartDate.ToDateFormat() };
            m_UserLabel = new TELRIRIXLabel("", false, false) { Text = m_UserObject.username };

            RenderTitle(TranslationManager.GetTranslation(TranslationType.UserHistoryOverview_SettingsPageTitle));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_UserObject = null;
            m_DateLabel = null;
            m_UserLabel = null;
        }

        public override void RenderPage()
        {
            TELRIRIXTitleFrame date_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.UserHistoryOverview_Date), TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            date_title_frame.AddView(m_DateLabel);
            date_title_frame.AddSeparator();
            date_title_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnDateFrameClicked())
            });

            // The frame has no tap handler and an empty value caption, so the user cannot be
            // changed on this page.
            TELRIRIXTitleFrame user_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.UserHistoryOverview_User), string.Empty, "");
            user_title_frame.AddView(m_UserLabel);
            user_title_frame.AddSeparator();

            //************************************
            StackLayout stack = new StackLayout { Spacing = 5 };
            stack.Children.Add(date_title_frame);

            stack.Children.Add(user_title_frame);
            //************************************

            base.Content = new ScrollView { Content = stack };
        }

        public override void RenderTitle(string title)
        {
            base.Title = title;
        }

        public override void RenderToolbar()
        {
            base.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.TableOverview_LoadData), "control_book.png", async () =>
            {
                // The loading indicator stays up through the 500 ms delay and the page push, and
                // is disposed after PushPage returns.
                using (UserDialogs.Loading(TranslationType.GeneralUI_LoadingData))
                {
                    await System.Threading.Tasks.Task.Delay(500);
                    PushPage(new UserHistoryPage(m_StartDate, m_UserObject));
                }
            }, priority: 1, order: ToolbarItemOrder.Primary));
        }

        private async void OnDateFrameClicked()
        {
            using (UserDialogs.Loading(TranslationType.GeneralUI_LoadingData))
            {
                await System.Threading.Tasks.Task.Delay(100);

                CalendarDialog dialog = new CalendarDialog(m_StartDate.ToLocalTime(), false);
                await Navigation.PushPopupAsync(dialog);
                // A null date leaves the previous start date and label unchanged. The callback is
                // assigned after the popup is pushed. The loading indicator closes once the push
                // completes, before the user picks a date.
                dialog.DoGetDate = (date) =>
                {
                    if (date != null)
                    {
                        m_StartDate = date.Value;
                        m_DateLabel.Text = m_StartDate.ToDateFormat();
                    }
                };
            }
        }
    }
}

/*
 * Lists the chat conversations of one incident and lets the user open one or start a new one. The
 * list is loaded from the conversation repository for the incident given to the constructor. The
 * page keeps that incident so pull-to-refresh, the return from an opened conversation and the
 * creation of a new conversation can all requery the same source. Starting a conversation goes
 * through a multi-select user page whose close callback creates the conversation and reloads the
 * list.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Calnotor.ERP.Shared;
using static DorveRio.Common.Extensions;
using Xamarin.Forms;
using DorveRio.Repositories;
using Realms;
using DorveRio.Do;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using Xamarin.Forms.Internals;
using static DorveRio.Repositories.RepositoryItem;
using Field = DorveRio.Objects.Field;

namespace DorveRio.Ui.Pages
{
    public class ConversationPage : TELRIRIXFooterContentPage
    {
        private ListView m_ConversationListView;
        /// <summary>
        /// Incident whose conversations are shown; it is used for every later reload and passed to
        /// opened conversations and to new ones.
        /// </summary>
        private c_incident m_CIncidentObject;

        public ConversationPage(c_incident cIncidentObj)
        {
            m_CIncidentObject = cIncidentObj;
            // RecycleElement reuses cell views while scrolling, so each cell's labels get their
            // values only through bindings to the current conversation.
            m_ConversationListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    // Each cell has two rows: the user names beside the creation date, then the
                    // creation date text beside the new-message count in green.
                    var l_CreateDateStringLabel = new TELRIRIXLabel
                        ("");
                    l_CreateDateStringLabel.SetBinding(Label.TextProperty, Conversation.CreateDateString.FieldName);
                    var l_NewMessageCountStringLabel = new TELRIRIXLabel
                        ("")
                    {
                        TextColor = Color.Green
                    };
                    l_NewMessageCountStringLabel.SetBinding(Label.TextProperty, Conversation.NewMessageCountString.FieldName);

                    var l_CreateDatetime = new TELRIRIXLabel
                        ("", true, false);
                    l_CreateDatetime.SetBinding(Label.TextProperty, Conversation.CreateDateString.FieldName);

                    var l_Usernames = new TELRIRIXLabel
                        ("", true, false);
                    l_Usernames.SetBinding(Label.TextProperty, Conversation.UserName.FieldName);

                    var l_Subject = DataLayoutProvider.GetLeftRightFrameLayout(l_Usernames, l_CreateDatetime);
                    var l_Info = DataLayoutProvider.GetLeftRightFrameLayout(l_CreateDateStringLabel, l_NewMessageCountStringLabel);

                    return new ViewCell
                    {
                        View = new StackLayout
                        {
                            Padding = 10,
                            Children =
                            {
                                l_Subject,
                                l_Info
                            }
                        }
                    };
                }),
                HasUnevenRows = true,
                SeparatorColor = Stylesheet.SeperatorColor,
                ItemsSource = ConversationRepository.GetConversationOrderBy(cIncidentObj),
                IsPullToRefreshEnabled = true
            };

            m_ConversationListView.ItemTapped += ConversationListViewOnItemTapped;
            m_ConversationListView.Refreshing += ConversationListViewRefreshing;
            RenderTitle("Chats - " + cIncidentObj.number_name);
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {

        }

        public override void RenderPage()
        {
            Content = m_ConversationListView;
        }

        public override void RenderToolbar()
        {
            
            // The new button opens the user selection for a new conversation on this incident.
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DorveRio_GLOBAL_NEW),
    "control_toolbar_add.png", ShowNewConversationSelectUser, ToolbarItemOrder.Primary, 0));
        }

        /// <summary>
        /// Replaces ItemsSource with a fresh query and ends the refresh spinner; the page also
        /// calls it directly, with null arguments, after a conversation is updated or created.
        /// </summary>
        private void ConversationListViewRefreshing(object sender, EventArgs e)
        {
            m_ConversationListView.ItemsSource = ConversationRepository.GetConversationOrderBy(m_CIncidentObject);
            m_ConversationListView.EndRefresh();
        }

        private void ConversationListViewOnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A null item casts to a null reference, which the check below skips.
            var l_ConvObj = (conversation) e.Item;
            if (l_ConvObj != null)
            {
                var page = new MainConversationPage(l_ConvObj, m_CIncidentObject);
                PushPage(page);
                // Set after pushing the page. When the conversation page reports an update,
                // ItemsSource is cleared first so the list drops its old rows, and then the reload
                // fills it again.
                page.HasUpdateDate = () =>
                {
                    m_ConversationListView.ItemsSource = null;
                    ConversationListViewRefreshing(null,null);
                };
            }
        }

        private void ShowNewConversationSelectUser()
        {
            var select_page = new SelectListPage<user>(TranslationManager.GetTranslation(TranslationType.DorveRio_CHAT_USER_SELECT),
                UserItem, UserTemplate.GetMultiSelectUserTemplate,true);
            PushPage(select_page);
            // Runs when the select page closes; no conversation is created when no user was
            // selected.
            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    var seletedUsers = select_page.SelectedObjects;
                    // Builds a semicolon-wrapped id list; for selected users with address ids 4
                    // and 9, the string becomes ";4;9;".
                    var userIds = ";";
                    foreach (var item in seletedUsers)
                    {
                        userIds = userIds + item.Item.address_id.id.ToString() + ";";
                    }

                    ConversationRepository.CreateConversation(m_CIncidentObject, userIds);
                    ConversationListViewRefreshing(null,null);
                }
            };
        }
    }
}

/*
 * Shows every user in a plain list with one row per user, displaying the full name from that
 * user's address. The constructor builds the list once, then the base-page render steps put it on
 * screen; row layout comes from a shared static template.
 */
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Calnotor.ERP.Shared;
using static DorveRio.Common.Extensions;
using static DorveRio.Repositories.RepositoryItem;
using Xamarin.Forms;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms.Internals;
using DorveRio.Ui.Layout.Template;
using Field = DorveRio.Objects.Field;
using Address = DorveRio.Objects.Address;

namespace DorveRio.Ui.Pages
{
    public class ChatUserListPage : TELRIRIXContentPage
    {
        private ListView m_UserListView;

        public ChatUserListPage()
        {
            // ItemsSource is read from UserItem.All() once, at construction; no refresh handler is
            // attached, so the list is not requeried later.
            m_UserListView = new ListView
            {
                ItemTemplate = ChatUserListTemplate.GetUserListTemplate,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemsSource = UserItem.All()
            };

            // The title is empty and the toolbar adds nothing, so only the list is shown.
            RenderTitle("");
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {

        }

        public override void RenderPage()
        {
            Content = m_UserListView;
        }

        public override void RenderToolbar()
        {
            
        }
    }


    public static class ChatUserListTemplate
    {
        /// <summary>
        /// Created once as a static field and shared by every list that uses it; each row is a
        /// horizontal stack holding a single label.
        /// </summary>
        public static DataTemplate GetUserListTemplate = new DataTemplate(() =>
        {
            var l_NameLayout = new TELRIRIXLabel("")
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The path runs from the user's address id to that address's full name, not to a
            // property on the user itself.
            l_NameLayout.SetBinding(Label.TextProperty,
                Field.FieldPropertyInfo.FieldPath(User.AddressId, Address.FullName));
            var l_Layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = 10,
                Children =
                {
                    l_NameLayout
                }
            };

            return new ViewCell
            {
                View = l_Layout
            };
        });
    }
}

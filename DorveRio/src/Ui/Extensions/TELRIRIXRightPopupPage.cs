using System;

using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Component;
using static DorveRio.Repositories.RepositoryItem;
using DorveRio.BaseObjects.Translation;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Extensions
{
    /// <summary>
    /// Popup docked at the right edge that slides in and out from the right and closes on a
    /// background tap.
    /// </summary>
    public class TELRIRIXRightPopupPage : PopupPage
    {
        // D a t e n f e l d e r
        public TELRIRIXButton m_CloseButton;
        double m_FrameWidth;
        double m_FrameHeight;

        // E i g e n s c h a f t e n 
        /// <summary>
        /// Gets or sets the DoCloseDialog function
        /// </summary>
        /// <value>The do close dialog.</value>
        public Action DoCloseDialog;

        public TELRIRIXRightPopupPage()
        {
            // Start size of 400 by 600, applied to the container once in this constructor.
            m_FrameWidth = 400;
            m_FrameHeight = 600;

            Animation = new ScaleAnimation
            {
                PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right,
                PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right,
                ScaleIn = 1.0,
                ScaleOut = 0.7,
                DurationIn = 683,
                EasingIn = Easing.SpringIn,
                EasingOut = Easing.SinOut,
            };

            CloseWhenBackgroundIsClicked = true;
            this.HasSystemPadding = true;
            Opacity = 65;

            m_CloseButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Close),
                TextColor = Color.White,
                BackgroundColor = Color.DarkRed,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            m_CloseButton.Clicked += OnCloseClicked;

            var customerList = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemsSource = UserItem.All()
            };

            // The container is 400 wide, 600 high, with rounded corners, listing all user items
            // above the close button.
            var container = new TELRIRIXTitleFrame("TEST", string.Empty);
            container.AddView(new TELRIRIXLabel("ABC-DEF123", false, false));
            container.AddView(customerList);
            container.AddView(m_CloseButton);

            container.WidthRequest = m_FrameWidth;
            container.HeightRequest = m_FrameHeight;
            container.VerticalOptions = LayoutOptions.FillAndExpand;
            container.CornerRadius = 15;

            this.Content = GetPopupLayout(container);
        }

        /// <summary>
        /// Gets called on change width, pass it to sizing
        /// </summary>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // These fields are only stored; the container keeps its size from construction. For
            // example, a 1024 by 768 allocation stores 512 and 768.
            m_FrameWidth = width / 2; //changingwidth
            m_FrameHeight = height;
        }

        /// <summary>
        /// Raises the close clicked event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public async void OnCloseClicked(object sender, EventArgs args)
        {
            // The callback runs before the pop, so it sees the popup still on the stack.
            DoCloseDialog?.Invoke();
            await this.Navigation.PopPopupAsync();
        }

        /// <summary>
        /// When User selects outside of popuppage, close dialog with send message
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
           // The pop is not awaited; false is returned so the framework does not pop the page again.
           DoCloseDialog?.Invoke();
           this.Navigation.PopPopupAsync();
           return false;
        }

        /// <summary>
        /// Wraps the body in a right-aligned stack offset 50 from the top; a null body gives null.
        /// </summary>
        public StackLayout GetPopupLayout(Frame body)
        {
            if (body != null)
            {
                var layout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(0, 50, 0, 0),
                    Spacing = 0,
                    Children = { body }
                };

                // On UWP the wrapper gets the page background colour.
                if (CommonSettings.IsUWP)
                    layout.BackgroundColor = Stylesheet.BackgroundColor;

                return layout;

            }
            return null;
        }
    }
}

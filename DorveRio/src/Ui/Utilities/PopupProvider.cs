/*
 * Builds the layouts shown inside a popup page and closes the popup, sharing one close button made
 * in the constructor. GetPopUpProviderLayout styles a title frame, appends the close button and
 * wraps the frame in a sized, positioned stack. On UWP it hands the frame to GetPopupBase instead.
 * GetDelCloseButtonLayout places a delete button beside that same close button. Both close paths
 * run DoCloseDialog before popping: the button pops the top popup, while Hide pops every popup.
 */
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using System;
using Xamarin.Forms;
namespace DorveRio.Ui.Utilities
{
    /// <summary>
    /// popup page helper
    /// </summary>
    public class PopupProvider : TELRIRIXPopupPage
    {
        //dialog close button
        #region Member

        public TELRIRIXButton CloseButton;

        /// <summary>
        /// Optional callback, run before the popup is popped, from both the close button and Hide.
        /// </summary>
        public Action DoCloseDialog;

        #endregion Member

        #region Constructor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="showCloseButton"></param>
        public PopupProvider(bool showCloseButton = true)
        {
            // Red close button labelled with the End translation; the non-UWP layout path later
            // swaps its background to the header color.
            CloseButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.End),
                TextColor = Color.White,
                BackgroundColor = Color.DarkRed,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // OnCloseClicked is virtual, so a subclass override replaces the default pop as the
            // click handler.
            CloseButton.Clicked += OnCloseClicked;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// returns popup page
        /// </summary>
        /// <returns></returns>
        public StackLayout GetPopUpProviderLayout(TELRIRIXTitleFrame body, LayoutOptions? verticalPosition = null, LayoutOptions? horizontalPosition = null, double popUpWidth = 350)
        {
            // On UWP the frame gets the padded base layout with no close button, corner radius or
            // sizing; a null body still returns null there.
            if (CommonSettings.IsUWP)
            {
                return GetPopupBase(body);
            }
            if (body == null)
            {
                return null;
            }
            // Changes the caller's frame: rounds its corners, appends the close button at its end
            // and removes its padding.
            body.CornerRadius = 15;
            CloseButton.BackgroundColor = Stylesheet.HeaderBackColor;
            body.AddViews(CloseButton);
            body.SetPadding(0);
            StackLayout layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0),
                Spacing = 0
            };
            layout.Children.Add(body);
            // Unset positions default to centered; for example GetPopUpProviderLayout(body) yields
            // a centered stack 350 units wide.
            if (verticalPosition == null)
            {
                verticalPosition = LayoutOptions.Center;
            }
            if (horizontalPosition == null)
            {
                horizontalPosition = LayoutOptions.Center;
            }

            layout.VerticalOptions = verticalPosition.Value;
            layout.HorizontalOptions = horizontalPosition.Value;
            layout.WidthRequest = popUpWidth;
            // Copies the frame's current height; a view that has not been laid out yet reports -1,
            // which as a request means no fixed height.
            layout.HeightRequest = body.Height;
            return layout;
        }

        public StackLayout GetPopupBase(Frame body)
        {
            if (body == null)
            {
                return null;
            }
            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(15, 0, 15, 0),
                Spacing = 0
            };
            layout.Children.Add(body);

            // GetPopupBase is public, so this check also covers direct calls on other platforms,
            // which get no background color.
            if (CommonSettings.IsUWP)
            {
                layout.BackgroundColor = Stylesheet.BackgroundColor;
            }
            return layout;
        }

        public void SetCloseButtonText(string txt)
        {
            CloseButton.Text = txt;
        }

        /// <summary>
        /// close dialog image clicked
        /// </summary>
        public async void OnCloseImageClicked()
        {
            DoCloseDialog?.Invoke();
           // PopAllPopupAsync closes every open popup, not just this one.
           await Navigation.PopAllPopupAsync();
        }

        /// <summary>
        /// close dialog clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public async virtual void OnCloseClicked(object sender, EventArgs args)
        {
            DoCloseDialog?.Invoke();
            // Pops only the topmost popup.
            await Navigation.PopPopupAsync();
        }

        /// <summary>
        /// Hiding goes through the image-close path, so it also clears every stacked popup.
        /// </summary>
        public override void Hide()
        {
            OnCloseImageClicked();
        }

        /// <summary>
        /// Returns a horizontal row holding the delete button, then the shared close button; the
        /// new delete button comes back through the out parameter so the caller can attach its
        /// click handler.
        /// </summary>
        public StackLayout GetDelCloseButtonLayout(bool isVisibleDelButton, out TELRIRIXButton delButtun)
        {
            delButtun = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Delete),
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = isVisibleDelButton
            };
            var stackWrapper = new StackLayout { Padding = new Thickness(0, 10, 0, 10), Spacing = 15, Orientation = StackOrientation.Horizontal };
            stackWrapper.Children.Add(delButtun);
            stackWrapper.Children.Add(CloseButton);
            return stackWrapper;
        }

        #endregion Method
    }
}

/*
 * Shows a framed message in bold dark red text with an optional close icon whose tap hides the
 * whole frame. When isClickable is true, tapping the message row invokes
 * DoInformationFrameClicked, and an unassigned callback makes that tap do nothing; otherwise the
 * row ignores taps.
 */
using System;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXHeaderStateInfo : TELRIRIXFrame
    {
        public Action DoInformationFrameClicked = null;

        public TELRIRIXHeaderStateInfo(string text, bool isCloseable = true, bool isClickable = false)
        {
            this.HeightRequest = Fontsheet.DefaultComponentHeight;
            this.Padding = new Thickness(9, 9);

            Image closeImg = new Image() { Source = ImageSource.FromFile("control_close.png"), HeightRequest = 20, WidthRequest = 20, HorizontalOptions = LayoutOptions.EndAndExpand };
            closeImg.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => CloseStateInfo())
            });
            // With isCloseable false the icon is only hidden, so the frame cannot be closed from
            // the UI.
            closeImg.IsVisible = isCloseable;

            StackLayout stackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            stackLayout.Children.Add(new TELRIRIXLabel() { Text = text, FontAttributes = FontAttributes.Bold, TextColor = Color.DarkRed, VerticalOptions = LayoutOptions.Center });
            stackLayout.Children.Add(closeImg);

            if (isClickable)
            {
                stackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() => OnStateInfoFrameTapped())
                });
            }
            Content = stackLayout;
        }

        /// <summary>
        /// use this function to stretch the height of the StateInfo
        /// for each line it stretches 29 pixel
        /// </summary>
        /// <param name="lineCount"></param>
        public void SetLineCount(int lineCount)
        {
            // Replaces the default height set in the constructor; for example 3 lines gives 87,
            // and 0 collapses it to 0.
            this.HeightRequest = (29 * lineCount);
        }

        private void OnStateInfoFrameTapped()
        {
            DoInformationFrameClicked?.Invoke();
        }

        private void CloseStateInfo()
        {
            this.IsVisible = false;
        }
    }
}

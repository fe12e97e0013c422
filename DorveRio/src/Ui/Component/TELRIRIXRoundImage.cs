/*
 * Shows an image clipped to a circle, optionally followed by a vertically centred label in a
 * horizontal row.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXRoundImage : StackLayout
    {
        private TELRIRIXFrame m_Frame;

        #region constructor
        public TELRIRIXRoundImage(string imageName, double heightWidth, string imageText, bool isTextBold = false)
        {
            // The radius is half the side, so the square frame becomes a circle: heightWidth 40
            // gives radius 20, and IsClippedToBounds crops the image to it.
            m_Frame = new TELRIRIXFrame()
            {
                CornerRadius = (float)heightWidth / 2.0f,
                HeightRequest = heightWidth,
                WidthRequest = heightWidth,
                HorizontalOptions = LayoutOptions.Center,
                Padding = 0,
                IsClippedToBounds = true,
                BorderColor = Color.DarkGray,

                Content = new Image
                {
                    Source = ImageSource.FromFile(imageName),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                }
            };

            this.Orientation = StackOrientation.Horizontal;
            this.Children.Add(m_Frame);

            if(!string.IsNullOrEmpty(imageText))
            {
                // isTextBold drives both bold and the caption size; empty text adds no label.
                this.Children.Add(new TELRIRIXLabel(imageText, isTextBold, isTextBold) { VerticalOptions = LayoutOptions.Center, TextColor = Color.Black });
            }
        }
        #endregion
    }
}

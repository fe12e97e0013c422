/*
 * Builds a horizontal header row holding a barcode icon and the label "Scannen", and attaches it
 * to a header frame as a tappable scan button. AddScanButtonLayout takes the row from
 * GetScanLayout, inserts it through InsertHeaderView, and then registers a tap recognizer that
 * runs the caller's callback.
 */
using System;
using DorveRio.Ui.Component;
using Xamarin.Forms;
using DorveRio.Common;
using ZXing.Net.Mobile.Forms;
namespace DorveRio.Ui.Pages.Tile
{
    public static class ScanLayout
    {
        public static StackLayout GetScanLayout(){
            StackLayout headerLayout = new StackLayout()
            {
                Padding = new Thickness(15, 0),
                Spacing = 5
            };
            headerLayout.Orientation = StackOrientation.Horizontal;
            headerLayout.Children.Add(new Image()
            {
                Source = ImageSource.FromFile("menu_barcode.png"),
                HeightRequest = Fontsheet.DefaultImgWidth,
                WidthRequest = Fontsheet.DefaultImgWidth,
            });
            headerLayout.Children.Add(new TELRIRIXLabel("Scannen", false, false)
            {
                VerticalOptions = LayoutOptions.Center
            });
            return headerLayout;
        }

        public static void AddScanButtonLayout(TELRIRIXHeaderControlFrame layout,Action OnScanClicked){
            var scanLayout = GetScanLayout();
            layout.InsertHeaderView(scanLayout);
            // The recognizer sits on the whole row, so a tap on the icon, the label or the padding
            // between them runs OnScanClicked, once per tap.
            scanLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(()=>{
                    OnScanClicked();
                })
            });
        }
    }
}

// The start of DorveRio here: plays Android's part. It launches MainActivity as Android does
// (OnCreate, OnStart, OnResume) and hands standard input to the screen of the Android stand-in,
// which shows the current page and its popups and reads the user's commands.
using System;
using Rg.Plugins.Popup.Services;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DorveRio.DroidHost
{
    public static class Program
    {
        public static int Main()
        {
            Screen.PopupSource = () => PopupNavigation.Instance.PopupStack;
            Screen.PopPopup = () => PopupNavigation.Instance.PopAsync();
            Screen.PadStroke = view => view is SignaturePadView pad
                ? () => pad.DrawStroke(new[] { new Point(10, 40), new Point(60, 10), new Point(110, 40) })
                : (Action)null;
            return Screen.Run<DorveRio.Droid.MainActivity>(Console.In, Console.Out);
        }
    }
}

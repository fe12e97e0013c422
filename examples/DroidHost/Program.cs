// The start of DorveRio here: plays Android's part. It launches MainActivity as Android does
// (OnCreate, OnStart, OnResume) and hands standard input to the screen of the Android stand-in,
// which shows the current page and its popups and reads the user's commands.
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Platform.Android;

namespace DorveRio.DroidHost
{
    public static class Program
    {
        public static int Main()
        {
            Screen.PopupSource = () => PopupNavigation.Instance.PopupStack;
            Screen.PopPopup = () => PopupNavigation.Instance.PopAsync();
            return Screen.Run<DorveRio.Droid.MainActivity>(Console.In, Console.Out);
        }
    }
}

/*
 * Shared colors given as six-digit hex RGB strings. The first six are readonly. The two header
 * colors are plain static fields, so code may reassign them at run time, and every later reader
 * then sees the new color.
 */
using Xamarin.Forms;

namespace DorveRio.Common
{
    public static class Stylesheet
    {
        public static readonly Color ActionNormalColor = Color.FromHex("77D065");
        public static readonly Color ActionInfoColor = Color.FromHex("3287FF");
        public static readonly Color ActionWarningColor = Color.FromHex("FF3333");
        public static readonly Color BackgroundColor = Color.FromHex("E6E6E6");
        public static readonly Color SeperatorColor = Color.FromHex("000000");
        public static readonly Color IOSComponentBGColor = Color.FromHex("F7F7F7");

        public static Color HeaderLineColor = Color.FromHex("4F8CC9");
        public static Color HeaderBackColor = Color.FromHex("2197F7");

    }
}

// Stand-in for Android.Widget.Toast (Mono.Android): a short message, printed on the screen as
// "[Toast] text".
namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string m_Text;

        Toast(string text)
        {
            m_Text = text;
        }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Xamarin.Forms.Platform.Android.Screen.Print("[Toast] " + m_Text);
        }
    }
}

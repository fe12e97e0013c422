// Stand-in for Android.Views.View and Window (Mono.Android): the native view that has the focus
// (it wraps the focused Forms element on the screen) and the window's decor view.
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        static readonly IBinder s_WindowToken = new Binder();
        readonly Xamarin.Forms.VisualElement m_Element;

        internal View(Xamarin.Forms.VisualElement element)
        {
            m_Element = element;
        }

        /// <summary>
        /// Size in pixels; views that were never laid out have size 0.
        /// </summary>
        public int Width { get; internal set; }

        public int Height { get; internal set; }

        public IBinder WindowToken => s_WindowToken;

        public bool DrawingCacheEnabled { get; set; }

        /// <summary>
        /// Null unless the drawing cache is enabled and the view has a size; the view is drawn
        /// blank, as nothing paints on this screen.
        /// </summary>
        public Android.Graphics.Bitmap GetDrawingCache(bool autoScale)
        {
            if (!DrawingCacheEnabled || Width <= 0 || Height <= 0)
                return null;

            return new Android.Graphics.Bitmap(Width, Height);
        }

        /// <summary>
        /// Clears the focus of this view; the decor view (no element) clears whatever is focused
        /// inside the window.
        /// </summary>
        public void ClearFocus()
        {
            Screen.ClearFocus(m_Element);
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window()
        {
            DecorView = new View(null);
        }

        public View DecorView { get; }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        InputMethodManager()
        {
        }

        /// <summary>
        /// The screen has no keyboard to hide: true when a text field had the focus (the keyboard
        /// would have been shown).
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return windowToken != null && Screen.FocusedElement is Xamarin.Forms.InputView;
        }
    }
}

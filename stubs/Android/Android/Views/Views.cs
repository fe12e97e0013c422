// Stand-in for Android.Views.View and Window (Mono.Android): the native view that has the focus
// (it wraps the focused Forms element on the screen), the window's decor view, and views that are
// measured and laid out by hand.
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.Views
{
    public enum MeasureSpecMode
    {
        Unspecified = 0,
    }

    public class View : Java.Lang.Object
    {
        static readonly IBinder s_WindowToken = new Binder();
        readonly Xamarin.Forms.VisualElement m_Element;

        internal View(Xamarin.Forms.VisualElement element)
        {
            m_Element = element;
        }

        /// <summary>
        /// A measure spec holds the mode in its two top bits and the size in the rest.
        /// </summary>
        public static class MeasureSpec
        {
            const int ModeMask = 3 << 30;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & ~ModeMask) | ((int)mode & ModeMask);
            }

            internal static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            internal static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        /// <summary>
        /// An unspecified spec takes the view's wanted size; any other gives the spec's size.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var (width, height) = OnMeasure();
            MeasuredWidth = Resolve(width, widthMeasureSpec);
            MeasuredHeight = Resolve(height, heightMeasureSpec);
        }

        static int Resolve(int wanted, int measureSpec)
        {
            return MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? wanted : MeasureSpec.GetSize(measureSpec);
        }

        private protected virtual (int Width, int Height) OnMeasure() => (0, 0);

        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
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

namespace Android.Widget
{
    /// <summary>
    /// A single-line text view; each character takes one 8 x 16 pixel cell of the screen's font.
    /// </summary>
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(null)
        {
        }

        public string Text { get; set; }

        private protected override (int Width, int Height) OnMeasure() => ((Text ?? string.Empty).Length * 8, 16);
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

// Stand-in for Android.App.Activity and ActivityAttribute (Mono.Android): the activity lifecycle
// that the system drives (here the screen's Launch), its theme, assets, focused view and window.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        readonly Window m_Window = new Window();

        public Application Application => Application.Instance;

        /// <summary>
        /// The view that has the input focus (the focused Forms element on the screen), or null.
        /// </summary>
        public View CurrentFocus => Xamarin.Forms.Platform.Android.Screen.FocusedElement != null ? new View(Xamarin.Forms.Platform.Android.Screen.FocusedElement) : null;

        public Window Window => m_Window;

        /// <summary>
        /// The style resource id set last; the screen draws no themes.
        /// </summary>
        internal int ThemeResId { get; private set; }

        public virtual void SetTheme(int resid)
        {
            ThemeResId = resid;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        // The system's side of the lifecycle; the screen calls these as Android would.
        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal void PerformStart() => OnStart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
    }
}

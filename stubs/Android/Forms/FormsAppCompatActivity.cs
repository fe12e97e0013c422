// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a
// Xamarin.Forms Application. LoadApplication makes the app current and starts it; the activity's
// pause and resume send it to sleep and wake it again. The app's pages are shown by the screen.
using global::Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application m_Application;
        bool m_Paused;

        /// <summary>
        /// Layout resource ids of the tab bar and toolbar, set before OnCreate.
        /// </summary>
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>
        /// The activity whose application the screen shows.
        /// </summary>
        internal static FormsAppCompatActivity Loaded { get; private set; }

        protected void LoadApplication(Application application)
        {
            m_Application = application;
            Xamarin.Forms.Application.SetCurrentApplication(application);
            Loaded = this;
            Screen.AttachApplication(application);
            application.SendStart();
        }

        protected override void OnPause()
        {
            base.OnPause();
            m_Paused = true;
            m_Application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (m_Paused)
            {
                m_Paused = false;
                m_Application?.SendResume();
            }
        }
    }
}

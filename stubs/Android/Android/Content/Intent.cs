// Stand-in for Android.Content.Intent and ActivityFlags (Mono.Android): a request to open data in
// another app.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ClearWhenTaskReset = 0x80000,
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";

        Intent m_Target;
        string m_Title;

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        /// <summary>
        /// An intent that lets the user pick the app that handles target, under the given title.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser) { m_Target = target, m_Title = title };
        }

        internal string Describe()
        {
            if (m_Target != null)
                return m_Title + ": " + m_Target.Describe();

            return Action + " " + Data + (Type != null ? " (" + Type + ")" : "");
        }
    }
}

// Stand-in for Android.Content.DialogClickEventArgs (Mono.Android): which button of a dialog
// was pressed.
using System;

namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        /// <summary>
        /// -1 is the positive button (DialogInterface.BUTTON_POSITIVE).
        /// </summary>
        public int Which { get; }
    }
}

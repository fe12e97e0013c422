// Stand-in for Android.App.Dialog and AlertDialog with its Builder (Mono.Android): a native
// dialog, shown on the screen as a question whose answer presses its button.
using System;
using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        public bool IsShowing { get; protected set; }

        public virtual void Show()
        {
            IsShowing = true;
        }

        public void Hide()
        {
            IsShowing = false;
        }
    }

    public class AlertDialog : Dialog
    {
        string m_Title;
        string m_Message;
        bool m_Cancelable = true;
        string m_PositiveText;
        EventHandler<DialogClickEventArgs> m_PositiveHandler;

        /// <summary>
        /// Prints title and message and takes the next input line: the button's text or 1 presses
        /// the positive button, an empty line cancels when the dialog is cancelable.
        /// </summary>
        public override void Show()
        {
            base.Show();

            var question = "[AlertDialog] " + m_Title + ": " + m_Message;
            if (m_PositiveText != null)
                question += "\n  1) " + m_PositiveText;

            Screen.Ask(question, answer =>
            {
                answer = answer.Trim();
                if (answer.Length == 0 && m_Cancelable)
                {
                    Hide();
                    return true;
                }

                if (m_PositiveText != null && (answer == "1" || string.Equals(answer, m_PositiveText, StringComparison.OrdinalIgnoreCase)))
                {
                    m_PositiveHandler?.Invoke(this, new DialogClickEventArgs(-1));
                    Hide();
                    return true;
                }

                return false;
            });
        }

        public class Builder
        {
            readonly AlertDialog m_Dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                m_Dialog.m_Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                m_Dialog.m_Message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                m_Dialog.m_Cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                m_Dialog.m_PositiveText = text;
                m_Dialog.m_PositiveHandler = handler;
                return this;
            }

            public AlertDialog Show()
            {
                m_Dialog.Show();
                return m_Dialog;
            }
        }
    }
}

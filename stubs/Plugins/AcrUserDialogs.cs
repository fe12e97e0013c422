// Stand-in for the NuGet package Acr.UserDialogs (not served here).
// Alerts, confirmations, prompts and action sheets ask the user through Xamarin.Forms' own page
// dialogs on Application.Current.MainPage, so the screen below answers them. Loading dialogs and
// toasts have nothing to answer: they print what the phone would show.
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black
    }

    public interface IProgressDialog : IDisposable
    {
        void Show();
        void Hide();
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }
        public string Text { get; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; }
        public TimeSpan Duration { get; private set; } = TimeSpan.FromSeconds(3);

        public ToastConfig SetDuration(int millis)
        {
            Duration = TimeSpan.FromMilliseconds(millis);
            return this;
        }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// The dialogs go through the Forms main page, so the activity is not kept.
        /// </summary>
        public static void Init(object activity)
        {
        }

        static Page MainPage => Application.Current.MainPage;

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            // Before the app has a main page (a failure at start-up) the alert is only printed.
            if (Application.Current?.MainPage == null)
                Console.WriteLine("[Alert] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
            else
                _ = MainPage.DisplayAlert(title, message, okText ?? "OK");
            return new AlertHandle();
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            return MainPage.DisplayAlert(title, message, okText ?? "OK", cancelText ?? "Cancel");
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            return MainPage.DisplayActionSheet(title, cancel, destructive, buttons);
        }

        public async Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "")
        {
            var text = await MainPage.DisplayPromptAsync(title, message, okText ?? "OK", cancelText ?? "Cancel", placeholder);
            return new PromptResult(text != null, text ?? string.Empty);
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            var dialog = new ProgressDialog(title);
            if (show)
                dialog.Show();
            return dialog;
        }

        public void Toast(ToastConfig config)
        {
            Console.WriteLine("[Toast] " + config.Message);
        }

        /// <summary>
        /// An alert closes when the user answers it; disposing the handle changes nothing.
        /// </summary>
        class AlertHandle : IDisposable
        {
            public void Dispose()
            {
            }
        }

        class ProgressDialog : IProgressDialog
        {
            readonly string m_Title;
            bool m_Showing;

            public ProgressDialog(string title)
            {
                m_Title = title;
            }

            public void Show()
            {
                if (m_Showing)
                    return;
                m_Showing = true;
                Console.WriteLine("[Loading] " + m_Title);
            }

            public void Hide()
            {
                if (!m_Showing)
                    return;
                m_Showing = false;
                Console.WriteLine("[Loading] hidden");
            }

            public void Dispose()
            {
                Hide();
            }
        }
    }
}

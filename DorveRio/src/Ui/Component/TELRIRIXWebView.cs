/*
 * WebView with a bindable Uri string and a single callback slot: RegisterAction stores the
 * callback and replaces any earlier one, Cleanup clears it, and InvokeAction forwards data to it.
 */
using DorveRio.BaseObjects.Translation;
using System;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXWebView : WebView
    {
        /// <summary>
        /// Defaults to null and binds two-way by default.
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(string), typeof(TELRIRIXWebView), null, BindingMode.TwoWay);

        private Action<string> m_Action;

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        public void RegisterAction(Action<string> callback)
        {
            this.m_Action = callback;
        }

        public void Cleanup()
        {
            this.m_Action = null;
        }

        public void InvokeAction(string data)
        {
            // Nothing runs when no callback is registered or the data is null.
            if (m_Action == null || data == null)
            {
                return;
            }
            m_Action.Invoke(data);
        }
    }
}

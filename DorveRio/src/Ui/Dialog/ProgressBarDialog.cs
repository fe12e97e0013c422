/*
 * Shows a popup whose progress bar advances in equal steps toward 100 percent. The constructor
 * splits 100 by the step count. Each NextStep call adds one step to a running position, writes the
 * raw position into an entry and animates the bar to position/100. Show pushes the dialog onto the
 * popup stack from the main thread. A separate attached property, marked obsolete, animates any
 * ProgressBar to a bound value.
 */
using System;
using System.Timers;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;
using DorveRio.Ui.Utilities;

using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Dialog
{
    [Obsolete("Wird nicht mehr verwendet")]
    public static class AttachedProperties
    {
        /// <summary>
        /// Cancels any running animation first so a new value does not compete with an earlier one,
        /// then animates over 800 ms with SinOut easing.
        /// </summary>
        private static void ProgressBarProgessChanged(ProgressBar pBar, double progress)
        {
            pBar.CancelAnimations();
            pBar.ProgressTo(progress, 800, Easing.SinOut);
        }

        //we att the NEW BindableProperty AnimatedProgress to ProgressBar and set a method that is to be run when the progress is changed
        public static BindableProperty AnimatedProgressProperty = BindableProperty.CreateAttached
            (
                "AnimatedProgress", typeof(double), typeof(ProgressBar), (double)0 ,BindingMode.OneWay , null  , (bindable, oldvalue, newvalue) => 
                {
                    // Runs after each change of the attached value; the cast requires that the
                    // property sits on a ProgressBar.
                    ProgressBarProgessChanged((ProgressBar)bindable, (double)newvalue); 
                }
            );
    }

    public class ProgressBarDialog : PopupProvider, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly ProgressBar m_ProgessBar;
        private readonly TELRIRIXLabel m_InfoText;

        private double m_MaxStep;
        private double m_Step;
        private double m_Position;

        private readonly Entry m_Text;

        /// <summary>
        /// step is the number of NextStep calls needed to reach 100; for example, step 4 gives a
        /// step of 25, so positions run 25, 50, 75, 100. The division is floating point, so step 0
        /// yields infinity instead of throwing.
        /// </summary>
        public ProgressBarDialog(int step, string text = "")
            : base(true)
        {
            m_MaxStep = 100f;
            m_Step = 100f / step;
            m_Position = 0;

            // An empty or null text falls back to the translated loading string.
            m_InfoText = new TELRIRIXLabel(text, false, false);
            if (string.IsNullOrEmpty(text))
            {
                m_InfoText.Text = TranslationManager.GetTranslation(TranslationType.LOADING_STRING);
            }
            m_ProgessBar = new ProgressBar { Progress = 0 };

            m_Text = new Entry
            {
                Placeholder = "0"
            };
            // The binding resolves against whatever BindingContext the popup receives; NextStep
            // also writes Text directly, and its value is the position on a 0 to 100 scale.
            m_Text.SetBinding(Entry.TextProperty, nameof(ProgressViewModel.ProgressPercent));

            var stackLayout = new Xamarin.Forms.StackLayout
            {
                Spacing = 10,
                Padding = new Xamarin.Forms.Thickness(10),
                Children = {
                        m_InfoText,
                        m_ProgessBar,
                        m_Text,
                        CloseButton
                    }
            };

            TELRIRIXTitleFrame frame = new TELRIRIXTitleFrame(string.Empty);
            frame.AddLayout(stackLayout);

            this.Content = new Xamarin.Forms.ContentView
            {
                Content = GetPopupBase(frame)
            };

        }

        public void NextStep()
        {
            // Position is not clamped, so calls beyond the configured count push it past 100; with
            // step 3 each call adds 33.33…, so the entry shows a long decimal.
            m_Position = m_Position + m_Step;
            m_Text.Text = m_Position.ToString();
            // ProgressBar progress runs from 0 to 1, so the percentage is divided by 100.
            m_ProgessBar.ProgressTo(m_Position / 100, 800, Easing.Linear);
        }

        /// <summary>
        /// The label is updated before advancing, so the new text and the new position appear
        /// together.
        /// </summary>
        public void NextStep(string text)
        {
            m_InfoText.Text = text;
            NextStep();
        }

        public void Show()
        {
            try
            {
                // The push is queued on the UI thread, so Show can be called from a background
                // thread; if queuing throws, the base class's Hide is called.
                Device.BeginInvokeOnMainThread(new Action(() =>
                {
                    Navigation.PushPopupAsync(this);
                }));
            }
            catch (Exception)
            {
                Hide();
            }
        }

    }
}

/*
 * Keeps a progress value that a view binds to as percent text, clamped to 0–100, also exposes it
 * as a 0–1 fraction, and raises change events for both.
 */
using System.ComponentModel;

namespace DorveRio.Ui.Dialog
{
    public class ProgressViewModel : INotifyPropertyChanged
    {
        private double _progressPercent;

        public string ProgressPercent
        {
            get { return _progressPercent.ToString(); }
            set
            {
                double percent;
                // When parsing fails, percent is left at 0, so unreadable text resets progress to
                // zero.
                double.TryParse(value, out percent);
                // The comparison uses the unclamped value, so "150" while already at 100 still
                // passes and re-raises both events.
                if (_progressPercent == percent)
                {
                    return;
                }

                _progressPercent = System.Math.Max(0.0, System.Math.Min(percent, 100.0));

                // For example, "42.5" gives Progress 0.425.
                Progress = _progressPercent / 100;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ProgressPercent"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Progress"));
            }
        }

        
        public double Progress { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

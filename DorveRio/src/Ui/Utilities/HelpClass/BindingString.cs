/*
 * Holds one bindable string, StatusText, and raises PropertyChanged only when an assignment
 * actually changes its value, so a Xamarin.Forms binding refreshes only on real edits.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Calnotor;

namespace DorveRio.Ui.Utilities.HelpClass
{
    public class BindingString : INotifyPropertyChanged
    {
        private string _text;
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public string StatusText
        {
            get
            {
                return _text;
            }
            set
            {
                // This compares by string value, so assigning equal text, or null over null,
                // raises no event.
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("StatusText");
                }
            }
        }
    }
}

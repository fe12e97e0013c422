/*
 * Wraps a table object with selection state for a checkbox-style list row. Setting IsSelected goes
 * through SetBoolAsChecked, which raises IsSelected first and then swaps ImageSrc between two
 * shared checkbox images, raising ImageSrc in turn; deselecting also clears Quantity.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Calnotor;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Utilities.HelpClass
{
    public class WrappedSelection<T> : INotifyPropertyChanged
        where T : class, ITableObject
    {
        private bool m_IsSelected = false;
        private ImageSource m_ImageSrc = s_UncheckChkImage;

        /// <summary>
        /// These are loaded once per closed generic type and shared by every instance of it, which
        /// is what lets the ImageSrc setter compare by reference.
        /// </summary>
        private static readonly ImageSource s_UncheckChkImage = ImageSource.FromFile("control_uncheck.png");
        private static readonly ImageSource s_CheckChkImage = ImageSource.FromFile("control_check.png");

        public WrappedSelection(T item) => Item = item;

        public T Item { get; set; }

        public bool IsSelected
        {
            get => m_IsSelected;
            set => SetBoolAsChecked(value);
        }

        public ImageSource ImageSrc
        {
            get => m_ImageSrc;
            private set
            {
                if (!ReferenceEquals(m_ImageSrc, value))
                {
                    m_ImageSrc = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ImageSrc"));
                }
            }
        }

        public double Quantity { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetBoolAsChecked(bool value)
        {
            if (m_IsSelected != value)
            {
                m_IsSelected = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSelected"));

                if (m_IsSelected)
                    ImageSrc = s_CheckChkImage;
                else
                {
                    ImageSrc = s_UncheckChkImage;
                    // Quantity raises no change notification, so a bound view will not see this
                    // reset until it reads the value again.
                    Quantity = 0;
                }
            }
        }
    }
}

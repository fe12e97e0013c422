/*
 * Picker whose title is set only for a non-empty argument, with helpers that hide it or set
 * IsEnabled, false unless told otherwise.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXPicker : Picker
    {
        #region constructor
        public TELRIRIXPicker(string title = "")
        {
            if(!string.IsNullOrEmpty(title))
                this.Title = title;
        }
        #endregion

        public void SetToInVisible()
        {
            this.IsVisible = false;
        }

        public void SetToUnEnabled(bool isEnable = false)
        {
            this.IsEnabled = isEnable;
        }
    }
}

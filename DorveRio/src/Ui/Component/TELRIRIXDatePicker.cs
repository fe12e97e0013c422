/*
 * Date picker that starts hidden, is preset to the current date and shows dates in the current UI
 * culture's short date format.
 */
using System.Globalization;
using Xamarin.Forms;

namespace DorveRio.Ui.Component {

    public class TELRIRIXDatePicker : DatePicker {

        public TELRIRIXDatePicker() {

          IsVisible = false;
          Date = System.DateTime.Now;
          Format = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
        }
    }
}

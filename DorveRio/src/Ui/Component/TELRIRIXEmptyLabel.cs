/*
 * Empty label that only occupies the given height.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Component {

    public class TELRIRIXEmptyLabel : TELRIRIXLabel {

        public TELRIRIXEmptyLabel(double iosHeight) : base(string.Empty) {
          HeightRequest = iosHeight;
        }
    }
}

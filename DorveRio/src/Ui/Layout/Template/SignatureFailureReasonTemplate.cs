/*
 * Builds the cell for a signature failure reason: one vertically centered label bound to the
 * Description field of the row's Item, wrapped in DataLayoutProvider's horizontal layout.
 */
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
    /// <summary>
    /// Represents the data-template of a signature failure reason.
    /// </summary>
    public static class SignatureFailureReasonTemplate
    {
        private static DataTemplate GetSignatureFailureReasonTemplate = new DataTemplate(
           () =>
           {
               var lblDescription = new Ui.Component.TELRIRIXLabel("");
               lblDescription.SetBinding(Label.TextProperty, $"Item.{Objects.SignatureFailureReason.Description.FieldName}");
               lblDescription.VerticalOptions = LayoutOptions.CenterAndExpand;

               var viewCell = new ViewCell();
               viewCell.View = DataLayoutProvider.CreateHorizontalLayout(lblDescription);

               return viewCell;
           });

        /// <summary>
        /// Returns the single shared template; its factory still gives each row its own controls.
        /// </summary>
        public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
        {
            return GetSignatureFailureReasonTemplate;
        }
    }
}

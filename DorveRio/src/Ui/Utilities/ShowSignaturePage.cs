/*
 * Shows a technician signature and a customer signature, each given as a byte array, stacked in a
 * frame inside a scroll view. The constructor picks which views to add from which images are
 * present. It then sets a fixed translated title and the content. The toolbar and dispose steps do
 * nothing.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using Xamarin.Forms;

namespace DorveRio.Ui.Utilities
{
    class ShowSignaturePage : TELRIRIXContentPage
    {
        private TELRIRIXTitleFrame m_SignatureViews;

        public ShowSignaturePage(byte[] signatureTechnikerImage, byte[] signatureCustomerImage, string noSignatureReason = "")
        {
            m_SignatureViews = new TELRIRIXTitleFrame("","","");

            // Without a technician image only the customer part is shown. The customer image is
            // drawn only when it is longer than 100 bytes; otherwise the noSignatureReason text
            // takes its place.
            if (signatureTechnikerImage == null)
            {
                if(signatureCustomerImage != null && signatureCustomerImage.Length > 100)
                    m_SignatureViews.AddViews(new View[] { new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureCustomer), false, false), DorveRio.Common.Utils.MergeByteArrayToImage(signatureCustomerImage) });
                else
                    m_SignatureViews.AddViews(new View[] { new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureCustomer), false, false), new TELRIRIXLabel(noSignatureReason, false, false) });
            }
            else
            {
                // With a technician image both parts are shown, separated by a spacer, a line and
                // a spacer. Here any non-null customer image is drawn without a length check, and
                // a null one falls back to the reason text.
                if (signatureCustomerImage != null)
                {
                    m_SignatureViews.AddViews(new View[] { new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureTechniker), false, false), Common.Utils.MergeByteArrayToImage(signatureTechnikerImage), DataLayoutProvider.GetEmptyComponent(), DataLayoutProvider.GetViewLineSeperator(), DataLayoutProvider.GetEmptyComponent(), new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureCustomer), false, false), DorveRio.Common.Utils.MergeByteArrayToImage(signatureCustomerImage) });
                }
                else
                {
                    m_SignatureViews.AddViews(new View[] { new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureTechniker), false, false), Common.Utils.MergeByteArrayToImage(signatureTechnikerImage), DataLayoutProvider.GetEmptyComponent(), DataLayoutProvider.GetViewLineSeperator(), DataLayoutProvider.GetEmptyComponent(), new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureCustomer), false, false), new TELRIRIXLabel(noSignatureReason, false, false) });
                }
            }

            // The title joins three translations as "<time> <technician signature> / <customer
            // signature>".
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Time) + " " + TranslationManager.GetTranslation(TranslationType.SignatureTechniker) + " / " + TranslationManager.GetTranslation(TranslationType.SignatureCustomer));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            // The ScrollView lets tall signature images scroll rather than being cut off.
            Content = new ScrollView() { Content = m_SignatureViews };
        }

        public override void RenderToolbar()
        {
        }
    }
}

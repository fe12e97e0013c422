/*
 * Shows a signature page for either a customer or a technician and returns the result through the
 * DoGetSignature callback. The constructor builds the pad, labels and buttons, then calls
 * RenderTitle, RenderToolbar and RenderPage. RenderPage fills the labels from the pad type and
 * customer data and decides whether the skip button shows. Apply turns the drawing into PNG bytes
 * and reports them with the signer name currently in the label. Skip opens a list of failure
 * reasons and reports the picked reason instead. On a customer pad, tapping the information frame
 * opens the customer's address relations so the signer name can be changed before Apply.
 */
using System;
using DorveRio.Common;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities.HelpClass;
using System.Collections.Generic;
using SignaturePad.Forms;
using System.Threading.Tasks;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;

namespace DorveRio.Ui.Utilities
{
    public class SignaturePadProvider : TELRIRIXContentPage
    {
        private SignaturePadView m_SignaturePad;
        /// <summary>
        /// Set once in the constructor; it selects the title, label texts, pad caption, whether
        /// Skip can appear and whether the signer can be changed.
        /// </summary>
        private SignaturePadType m_SignaturePadType;
        /// <summary>
        /// Holds the signer name shown on the page; its Text at the moment Apply succeeds is the
        /// name passed to DoGetSignature, so a name picked from the address list carries through.
        /// </summary>
        private TELRIRIXLabel m_SignatureFromLabel;
        private TELRIRIXLabel m_SignatureDisclaimer;
        private TELRIRIXButton m_ApplyButton;
        private TELRIRIXButton m_SkipButton;
        /// <summary>
        /// Read in RenderPage and passed to the address picker; it is only dereferenced on the
        /// FromCustomer path, so it may stay null for technician pads.
        /// </summary>
        private customer m_CustomerObj;

        /// <summary>
        /// Receives either the PNG bytes and signer name with a null reason, or null bytes, an
        /// empty name and the chosen failure reason.
        /// </summary>
        public Action<byte[], string, signature_failure_reason> DoGetSignature;

        /// <summary>
        /// customer is required when type is FromCustomer, because RenderPage dereferences it.
        /// </summary>
        public SignaturePadProvider(SignaturePadType type, customer customer = null)
        {
            m_SignaturePadType = type;
            m_CustomerObj = customer;
            m_ApplyButton = new TELRIRIXButton() { Text = TranslationManager.GetTranslation(TranslationType.ButtonApply), TextColor = Color.White, BackgroundColor = Stylesheet.ActionNormalColor };
            m_ApplyButton.Clicked += OnApplyButtonClicked;

            // Hidden until RenderPage finds that a customer signature is optional.
            m_SkipButton = new TELRIRIXButton() { Text = TranslationManager.GetTranslation(TranslationType.ButtonNoSignature), IsVisible = false };
            m_SkipButton.Clicked += OnSkipButtonClicked;

            // Both labels start empty; RenderPage sets their text for the chosen pad type.
            m_SignatureFromLabel = new TELRIRIXLabel(string.Empty, false, false) { FontAttributes = FontAttributes.Bold };
            m_SignatureDisclaimer = new TELRIRIXLabel(string.Empty, false, false) { FontSize = Fontsheet.GetFontSize(FontSizeType.LittleLabel), HorizontalTextAlignment = TextAlignment.Center };


            m_SignaturePad = new SignaturePadView()
            {
                HeightRequest = 650,
                BackgroundColor = Color.Silver,
                StrokeColor = Color.Black,
                SignatureLineColor = Color.Black,
                ClearText = TranslationManager.GetTranslation(TranslationType.ButtonClear)
            };
            // The pad's clear and caption labels exist as soon as the view is constructed, so they
            // are styled here rather than through initializer properties.
            m_SignaturePad.ClearLabel.FontSize = Fontsheet.GetFontSize(FontSizeType.Caption);
            m_SignaturePad.ClearLabel.FontAttributes = FontAttributes.Bold;
            m_SignaturePad.CaptionLabel.FontSize = Fontsheet.GetFontSize(FontSizeType.Caption);
            m_SignaturePad.CaptionLabel.FontAttributes = FontAttributes.Bold;

            // Any type other than FromCustomer gets the technician title.
            if (m_SignaturePadType == SignaturePadType.FromCustomer)
            {
                this.RenderTitle(TranslationManager.GetTranslation(TranslationType.SignaturePadCustomer));
            }
            else
            {
                this.RenderTitle(TranslationManager.GetTranslation(TranslationType.SignaturePadTechniker));
            }

            // RenderPage must run after every field above is assigned, because it reads the type,
            // the customer and the label, pad and button objects; RenderToolbar adds nothing on
            // this page.
            this.RenderToolbar();
            this.RenderPage();
        }

        /// <summary>
        /// Drops the references to the views and the customer; the pad type and the DoGetSignature
        /// callback keep their values.
        /// </summary>
        public override void DisposePage()
        {
            m_SignaturePad = null;
            m_SignatureFromLabel = null;
            m_SignatureDisclaimer = null;
            m_ApplyButton = null;
            m_SkipButton = null;
            m_CustomerObj = null;
        }

        public override void RenderPage()
        {
            // Built with empty texts; a customer pad gives it a title later through SetFrameTitle,
            // and a technician pad leaves it untitled.
            TELRIRIXTitleFrame informationFrame = new TELRIRIXTitleFrame(string.Empty, string.Empty, string.Empty);
            informationFrame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.SignatureFrom), false, false), m_SignatureFromLabel);
            // A tap anywhere on the frame goes to OnInformationFrameClicked, which does nothing
            // unless this is a customer pad.
            informationFrame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnInformationFrameClicked())
            });
            informationFrame.AddSeparator();



            TELRIRIXFrame signatureFrame = new TELRIRIXFrame()
            {
                Content = m_SignaturePad
            };
            // On UWP the signature frame ignores input.
            if (CommonSettings.IsUWP)
                signatureFrame.InputTransparent = true;


            TELRIRIXTitleFrame disclaimerFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Note), string.Empty, string.Empty);
            disclaimerFrame.AddView(m_SignatureDisclaimer);
            disclaimerFrame.AddSeparator();
            


            if (m_SignaturePadType == SignaturePadType.FromCustomer)
            {
                informationFrame.SetFrameTitle(string.Empty, TranslationManager.GetTranslation(TranslationType.SignatureBy));

                // Required when the company helper is "E" or the customer's own flag is set; only
                // then is the skip button hidden.
                bool isRequired = m_CustomerObj.company_id.time_flow_signature_customer_required_helper == "E";
                if (!isRequired)
                    isRequired = m_CustomerObj.time_flow_signature_required;

                m_SkipButton.IsVisible = !isRequired;
                m_SignatureFromLabel.Text = TranslationManager.GetTranslation(TranslationType.SignatureCustomer);
                m_SignatureDisclaimer.Text = TranslationManager.GetTranslation(TranslationType.SignatureDisclaimerCustomer);
                m_SignaturePad.CaptionText = TranslationManager.GetTranslation(TranslationType.SignatureCustomer);

                // Replaces the generic label with the first related address name when the customer
                // has an address.
                if (m_CustomerObj.address_id != null)
                {
                    // Whatever name this lookup returns becomes the signer name sent on Apply,
                    // unless the user picks another one through the information frame.
                    m_SignatureFromLabel.Text = RepositoryItem.AddressRel.GetFirstAddressRelFullName(m_CustomerObj.address_id);
                }
            }
            else
            {
                // Technician pads always sign as the last logged-in user.
                m_SignatureFromLabel.Text = DeviceConfig.LastLoggedUser.address_id.full_name;
                m_SignatureDisclaimer.Text = TranslationManager.GetTranslation(TranslationType.SignatureDisclaimerTechniker);
                m_SignaturePad.CaptionText = TranslationManager.GetTranslation(TranslationType.SignatureTechniker);
            }

            // Desktop-Row
            StackLayout desktopPane = new StackLayout()
            {
                Padding = new Thickness(5, 5),
                Children = { informationFrame, signatureFrame, disclaimerFrame },
            };

            // The button row is right-aligned with Skip to the left of Apply; when Skip is hidden,
            // only Apply appears.
            desktopPane.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Spacing = 10,
                Children = { m_SkipButton, m_ApplyButton }
            });

            this.Content = desktopPane;
        }

        public override void RenderToolbar()
        {
        }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        /// <summary>
        /// Runs as an async event handler and never closes the page itself; whatever handles
        /// DoGetSignature has to decide what happens next.
        /// </summary>
        private async void OnApplyButtonClicked(object sender, EventArgs e)
        {
            // A blank pad never reaches DoGetSignature.
            if (m_SignaturePad.IsBlank)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Attention),
                    TranslationManager.GetTranslation(TranslationType.SignaturePadEmpty),
                    TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            byte[] signature;
            // iOS blocks on the image task synchronously; other platforms await it.
            if (CommonSettings.IsIOS)
            {
                signature = GetSignatureBytes();
            }
            else
            {
                signature = await GetTaskSignatureBytes();
            }

            // Null bytes show the save error, and DoGetSignature is not invoked.
            if (signature != null)
                DoGetSignature?.Invoke(signature, m_SignatureFromLabel.Text, null);
            else
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Attention),
                    TranslationManager.GetTranslation(TranslationType.ErrorSavingSignature),
                    TranslationManager.GetTranslation(TranslationType.Ok));
        }

        private void OnSkipButtonClicked(object sender, EventArgs e)
        {
            // Lists every signature failure reason the repository returns, using the reason
            // template for each row.
            SelectListPage<signature_failure_reason> select_page = new SelectListPage<signature_failure_reason>(
                BaseObjects.Translation.TranslationManager.GetTranslation(BaseObjects.Translation.TranslationType.MasterDataSignatureFailureReason),
                RepositoryItem.SignatureFailureReason,
                Ui.Layout.Template.SignatureFailureReasonTemplate.GetTemplate()
                );

            PushPage(select_page);

            // The handler is set after the push; it reports only when a non-null reason was
            // picked, so backing out sends nothing.
            select_page.PageClose = () =>
            {
                // An empty selection sends nothing, so the signature page stays open and
                // unchanged.
                if (select_page.SelectedObjects.Count > 0)
                {
                    // Only the first selected entry is used, even if the list holds several.
                    var selected = select_page.SelectedObjects.First().Item;

                    if (selected != null)
                        DoGetSignature?.Invoke(null, string.Empty, selected);
                }
            };
        }

        private void OnInformationFrameClicked()
        {
            // Only the customer pad lets the signer be changed by tapping the information frame.
            if (m_SignaturePadType == SignaturePadType.FromCustomer)
            {
                // Opens a list of address relations with the customer passed along; the page is
                // titled with the technician selection text although only customer pads reach this
                // point.
                SelectListPage<address_rel> select_page = new SelectListPage<address_rel>(
                TranslationManager.GetTranslation(TranslationType.SignatureTechnikerSelection),
                RepositoryItem.AddressRel,
                Ui.Layout.Template.AddressRelTemplate.GetTemplate(),
                false,
                false,
                false,
                m_CustomerObj);

                PushPage(select_page);

                // As with Skip, the handler is attached after the push and only acts on a non-null
                // first selection.
                select_page.PageClose = () =>
                {
                    if (select_page.SelectedObjects.Count > 0)
                    {
                        var selected = select_page.SelectedObjects.First().Item;

                        // Only the label changes; the name reaches DoGetSignature on Apply.
                        if (selected != null)
                            m_SignatureFromLabel.Text = selected.sub_address_id.full_name;
                    }
                };
            }
        }

        /// <summary>
        /// Used on iOS; it waits synchronously for the PNG stream and returns its full contents as
        /// one array.
        /// </summary>
        private byte[] GetSignatureBytes()
        {
            // .Result blocks the calling thread until the PNG stream is ready.
            using (var stream = m_SignaturePad.GetImageStreamAsync(SignatureImageFormat.Png).Result)
            {
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    // Rewinds the stream so CopyTo reads the image from its start.
                    stream.Position = 0;
                    stream.CopyTo(memoryStream);

                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Used on platforms other than iOS; it returns the same full PNG byte array, but awaits
        /// the image stream instead of blocking on it.
        /// </summary>
        private async Task<byte[]> GetTaskSignatureBytes()
        {
            var stream = await m_SignaturePad.GetImageStreamAsync(SignatureImageFormat.Png);

            // This memory stream and the image stream are left undisposed, unlike
            // GetSignatureBytes.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            {
                stream.Position = 0;
                stream.CopyTo(memoryStream);

                return memoryStream.ToArray();
            }
        }
    }
}

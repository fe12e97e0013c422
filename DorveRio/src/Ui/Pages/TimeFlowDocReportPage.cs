/*
 * Shows a time_flow's report as HTML in a web view, converts it to a PDF in the cache directory,
 * and lets the user email it and keep it as a document of the incident. The constructor works out
 * the PDF name and cache path, wires or hides the recipient field, deletes cached signature files,
 * optionally re-renders an older report, then builds the title, toolbar and page. RenderPage loads
 * the result.html template, fills a signature table with the date and base64 signature images,
 * inserts the company address, suggests the first contact address, sets the web view source and
 * starts the PDF conversion without awaiting it. ShareContent checks the recipient and mails the
 * cached PDF. On success it stores a newly typed contact address and calls SaveDocInfoInTable,
 * which registers the PDF for the incident and moves it into the document path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Forms9Patch;

using DorveRio.BaseObjects.Translation;
using DorveRio.Objects;
using DorveRio.Common;

using DorveRio.Ui.Extensions;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;

using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Utilities;
using Calnotor.ERP.Shared;
using DeviceConfig = DorveRio.Common.DeviceConfig;

namespace DorveRio.Ui.Pages
{
    public class TimeFlowDocReportPage : TELRIRIXContentPage
    {
        //UI-Elemente deklarieren
        private TELRIRIXRightButtonLayout m_RecipientEMail;
        /// <summary>
        /// The same web view is displayed and used as the source for the PDF conversion.
        /// </summary>
        private WebView m_WebView;

        //Datenvariablen
        private time_flow m_BookedTimeFlow;

        /// <summary>
        /// Holds the filled template; on UWP without a PDF service it is written to a cache HTML
        /// file instead.
        /// </summary>
        private string m_HtmlText;
        /// <summary>
        /// Set only when an address was typed in rather than picked from the contact list; it is
        /// saved as a new contact only after a successful send.
        /// </summary>
        private string m_NewContactEMail = string.Empty;
        private readonly string m_PdfName;
        /// <summary>
        /// Used both as the mail attachment and for the file size recorded when the document is
        /// stored.
        /// </summary>
        private readonly string m_PdfFullName;

        /// <summary>
        /// For older time flows the report is regenerated through HtmlReportPage, and the page pops
        /// itself after sharing.
        /// </summary>
        private bool m_IsOldTimeFlow = false;
        /// <summary>
        /// When false, the email field is hidden, no toolbar buttons are added and
        /// SaveDocInfoInTable does nothing.
        /// </summary>
        private bool m_SaveToAnnexDoc = true;

        /// <summary>
        /// It can run more than once for one page: after Save, after sharing, and again in
        /// OnDisappearing.
        /// </summary>
        public Action OnClosePage;


        public TimeFlowDocReportPage(time_flow timeFlow, bool isOldTimeFlow = false, bool saveToAnnexDoc = true)
        {
            m_BookedTimeFlow = timeFlow;
            m_IsOldTimeFlow = isOldTimeFlow;
            m_SaveToAnnexDoc = saveToAnnexDoc;

            // GetFileName reads m_BookedTimeFlow.number, so the time flow must be assigned first.
            m_PdfName = GetFileName();
            m_PdfFullName = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, m_PdfName);

            //EMAIL_Control
            m_RecipientEMail = new TELRIRIXRightButtonLayout("E-Mail an",
                                                        TranslationManager.GetTranslation(TranslationType.Select), true);

            // The email field can only be tapped when the PDF report setting is Enabled and saving to the
            // documents is on. Otherwise it is hidden, and RenderToolbar adds no buttons either.
            if (DeviceConfig.TimeFlowPrintPdfReport == TimeFlowPrintPdfReportConfigurationType.Enabled && m_SaveToAnnexDoc)
            {
                // A tap opens either a list of known contact addresses or a free text dialog.
                m_RecipientEMail.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => OnEMailTapGestureRecognizer())
                });
            }
            else //*)Kein TELRIRIXMobil

            {
                m_RecipientEMail.IsVisible = false;
            }
            //EMAIL_Control


            m_WebView = new WebView();
            // Removes signature images left in the cache by earlier reports before this one is
            // built.
            ClearData();
            GenerateTmpHtml(isOldTimeFlow);

            RenderTitle(TranslationManager.GetTranslation(TranslationType.MontageRecord) + ": A/M " + m_BookedTimeFlow.number);
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            
        }

        public override void RenderPage()
        {
            try
            {
                // The template lines are joined with no separator, so each line must carry its own
                // markup.
                string t1 = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, "result.html");
                string[] sa_t1 = DependencyService.Get<INativeFunctions>().GetHtmlTemplate(t1);
                m_HtmlText = string.Join(string.Empty, sa_t1.ToArray());
                string strHtmlPart = GetHtmlText();


                //Unterschrift
                string signedby = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "signcustomer.png");
                string signtecker = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "signemployee.png");


                // The customer cell holds the failure reason text when there is a reason but no
                // image, an img tag at 30% width when there is an image, and otherwise nothing.
                if (m_BookedTimeFlow.signature_failure_reason_id != null
                    && m_BookedTimeFlow.signature_customer_image == null)
                    signedby = m_BookedTimeFlow.signature_failure_reason_id.description;

                else if (m_BookedTimeFlow.signature_customer_image != null)
                    signedby = @"<img src='" + @String.Format("data:image/png;base64,{0}", Convert.ToBase64String(m_BookedTimeFlow.signature_customer_image)) + "' width='30%'>";
                else
                    signedby = "";

                // This is only a data URI, because the technician placeholder sits inside an img
                // src attribute; a null image makes Convert.ToBase64String throw, which the catch
                // below logs.
                signtecker = @String.Format("data:image/png;base64,{0}", Convert.ToBase64String(m_BookedTimeFlow.signature_employee_image));

                // Falls back to the last app modification date when the customer signing date is
                // missing.
                DateTimeOffset signature_date = m_BookedTimeFlow.app_modified_date;

                if (m_BookedTimeFlow.signature_customer_date.HasValue)
                    signature_date = m_BookedTimeFlow.signature_customer_date.Value;

                // These three placeholders appear in the table built by GetHtmlText.
                strHtmlPart = strHtmlPart.Replace("XDATE$", signature_date.ToDateFormat());
                strHtmlPart = strHtmlPart.Replace("XSIGNCLIENT$", signedby);
                strHtmlPart = strHtmlPart.Replace("XSIGNTECHNIKER$", signtecker);

                //Replace often used text;
                if (m_BookedTimeFlow.signature_customer_image != null)
                    strHtmlPart = strHtmlPart.Replace("XSIGNCLIENT$", signedby);
                else if (m_BookedTimeFlow.signature_failure_reason_id != null)
                    strHtmlPart = strHtmlPart.Replace("XSIGNCLIENT$", m_BookedTimeFlow.signature_failure_reason_id.description);
                else
                    strHtmlPart = strHtmlPart.Replace("XSIGNCLIENT$", "");

                // The company address block replaces the logo marker, and the signature table goes
                // into the SIGNPART marker.
                string strHtmlCompanyAddress = TimeFlowReportHelper.GetCompanyAddressHtmlText(m_BookedTimeFlow.company_id);
                //Firmenadresse
                m_HtmlText = m_HtmlText.Replace("<!--@LOGOIMAGE@-->", strHtmlCompanyAddress);
                m_HtmlText = m_HtmlText.Replace(@"<!--@SIGNPART@-->", strHtmlPart);
                // The template heading becomes the company name and today's date.
                m_HtmlText = m_HtmlText.Replace(@"TELRIRIXMobil / Zusammenfassung", 
                    m_BookedTimeFlow.company_id?.address_id?.name + " - Montagenachweis vom " + DateTime.Now.ToDateFormat());

                //Email Vorschlag
                var emailList = AddressContactRepository.GetContactEMailList(m_BookedTimeFlow.c_incident_id.customer_id.address_id);
                // The first contact address is suggested as recipient; without a list the label
                // keeps its Select text.
                if (emailList != null)
                {
                    m_RecipientEMail.SetRightLabelText(emailList.First());
                }
                
                var htmlSource = new HtmlWebViewSource();
                htmlSource.Html = m_HtmlText;

                m_WebView.Source = htmlSource;

                // The PDF step is not awaited; it reads the web view once its Source is set.
                SavePdfDocToCache();


                #region End Part
                m_WebView.VerticalOptions = LayoutOptions.FillAndExpand;
                

                StackLayout grid = new StackLayout()
                {
                    Spacing = 10,
                    Children =
                        {

                            m_RecipientEMail,

                            m_WebView
                        }
                };
                #endregion
                // Content is set only when every step succeeded; on an exception the message is
                // logged and the page keeps its earlier content.
                Content = grid;

            }
            catch (Exception ex)
            {
                SaveErrorJournal.SaveError(ex.Message);
            }
        }

        public override void RenderToolbar()
        {
            // Same condition as the email field in the constructor; the buttons Save, Send and Add
            // are ordered 0 to 2.
            if (DeviceConfig.TimeFlowPrintPdfReport == TimeFlowPrintPdfReportConfigurationType.Enabled && m_SaveToAnnexDoc)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save),
                                                    "control_save.png",
                                                    new Action(OnTimeFlowPdfSaveButtonClicked), ToolbarItemOrder.Primary, 0));

                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.SendTo),
                                                    "control_share.png",
                                                    new Action(ShareContent), ToolbarItemOrder.Primary, 1));

                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Add),
                                                    "control_toolbar_add.png",
                                                    new Action(InputContactEMail), ToolbarItemOrder.Primary, 2));
            }
        }

        private string GetFileName()
        {
            // For example, number 1234 gives "Montagenachweis-1234.pdf" before
            // Utils.GetValidFileName is applied.
            string pdfName = Utils.GetValidFileName("Montagenachweis-" + m_BookedTimeFlow.number + ".pdf");

            return pdfName;
        }

        private void GenerateTmpHtml(bool isOldTimeFlow)
        {
            if (isOldTimeFlow)
            {
                // The report page is only rendered for its side effects and then dropped.
                HtmlReportPage repPage = new HtmlReportPage(m_BookedTimeFlow);
                repPage.RenderPage();
            }
        }

        private string GetHtmlText()
        {
            // There are four rows: the date next to the customer signature, their labels with the
            // confirmation text, the technician signature image, and its label. XSIGNCLIENT$ takes
            // full markup, while XSIGNTECHNIKER$ must be an image URI.
            string strHtm = "<big style = 'font-weight: bold;'><span style = 'font-family: Arial;'><br></span></big><!--</span></big>-->" +

"<table style = 'text-align: left; width: 100%; height: 32px;' border = '0' cellpadding = '2' cellspacing = '2'>" +


"<tbody>" +

"<tr>" +
"<td style='font-family: Arial; text-align: center; vertical-align: bottom; font-weight: bold; width: 30%;'>XDATE$</td>" +
"<td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td>" +
"<td style='font-family: Arial; text-align: center; vertical-align: bottom; width: 60%;'>XSIGNCLIENT$</td>" +
"</tr>" +
"<tr>" +
"<td style='font-family: Arial; font-weight: bold; width: 30%; vertical-align: top; text-align: center;'><hr style='width: 100%; height: 2px;'>DATUM<br><br><br></td>" +
"<td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td>" +
@"<td style='font-family: Arial; width: 60%; vertical-align: top; text-align: center;'><hr style='width: 100%; height: 2px;'><strong>Unterschrift des Kunden</strong><br><span style = 'font-family: Arial;'><font size='2'>Der Auftrag, das o. a. benötigte Material, die ordnungsgemäße Ausführung der Arbeiten und die o. a. Arbeitsstunden werden hiermit bestätigt und anerkannt.</font></span><br><br><br></td>" +

"</tr>" +

"<tr>" +
"<td style='font-family: Arial; font-weight: bold; width: 30%;'>&nbsp;</td>" +
"<td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td>" +
"<td style='font-family: Arial; text-align: center; vertical-align: bottom; width: 60%;'><img src='XSIGNTECHNIKER$' width='30%'></td>" +
"</tr>" +

"<tr>" +
"<td style='font-family: Arial; font-weight: bold; width: 30%;'>&nbsp;</td>" +
"<td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td>" +
"<td style='font-family: Arial; width: 60%; text-align: center;'><hr style='width: 100%; height: 2px;'><strong>Unterschrift des Technikers<br></strong></td>" +
"</tr>";
            strHtm = strHtm +
            "</tbody>" +
            "</table>";
            return strHtm;
        }

        private void ClearData()
        {
            DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "signcustomer.png"), false);
            DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "signemployee.png"), false);
            // A temporary HTML file is deleted only on UWP.
            if (CommonSettings.IsUWP)
            {
                DependencyService.Get<INativeFunctions>()
                 .DeleteFileFromDoc(Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "temp.html"), false);
            }
        }

        private async void OnEMailTapGestureRecognizer()
        {
            // With known contacts the user picks from a list; otherwise they type an address.
            var emailList = AddressContactRepository.GetContactEMailList(m_BookedTimeFlow.c_incident_id.customer_id.address_id);
            if (emailList != null)
            {
                StringListDialog dialog = new StringListDialog(emailList, false);

                await Navigation.PushPopupAsync(dialog);

                // An empty pick keeps the current label; a picked address is not stored in
                // m_NewContactEMail because it already exists as a contact.
                dialog.SelectedText = (txt) =>
                {
                    if (!string.IsNullOrEmpty(txt))
                    {
                        m_RecipientEMail.SetRightLabelText(txt);
                    }
                };
            }
            else
            {
                string old_text = m_RecipientEMail.GetRightLabelText();
                // The Select placeholder is treated as empty, so the text dialog does not open
                // pre-filled with it.
                if (old_text == TranslationManager.GetTranslation(TranslationType.Select))
                {
                    old_text = "";
                }

                TextInputDialog dialog = new TextInputDialog(old_text);
                dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.EMail));
                await Navigation.PushPopupAsync(dialog);

                dialog.DoGetText = (obj_text) =>
                {
                    if (!String.IsNullOrEmpty(obj_text) || obj_text != old_text)
                    {
                        m_RecipientEMail.SetRightLabelText(obj_text);
                        m_NewContactEMail = obj_text;
                    }
                };
            }
        }

        private async void ShareContent()
        {
            string recipientEMail = m_RecipientEMail.GetRightLabelText();

            // An empty label or the Select placeholder means no recipient has been chosen.
            if (string.IsNullOrEmpty(recipientEMail) ||
                recipientEMail == TranslationManager.GetTranslation(TranslationType.Select))
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Notice), 
                                   "Bitte wählen Sie eine E-Mail aus",
                                   TranslationManager.GetTranslation(TranslationType.Ok));

                return;
            }

            // The only format check is that an '@' is present: "abc" is rejected and "a@b" passes.
            if (recipientEMail.IndexOf('@') <= -1)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Notice), 
                                   "die Eingegebene E-Mail Adresse ist fehlerhaft.", 
                                   TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            company company = m_BookedTimeFlow.company_id;

            string footerInfoText = "";
            // The footer has name, street and city on separate lines, or is empty when the company
            // or its address is missing.
            if (company != null && company.address_id != null)
            {
                footerInfoText = company.address_id.full_name + "\r\n" + company.address_id.street + "\r\n" + company.address_id.full_city;
            }

            string emailTxt = TranslationManager.GetTranslation(TranslationType.EMailContent);
            // The body is the translated text, the logged-in user's plane_name, a blank line, then
            // the footer.
            emailTxt += DeviceConfig.LastLoggedUser.address_id.plane_name + "\r\n\r\n" + footerInfoText;

            var email = new EMailManager(EmailBodyFormat.PlainText);

            // The attachment is the cached PDF path, which exists only after SavePdfDocToCache has
            // finished writing it.
            if (await email.SendEMail(TranslationManager.GetTranslation(TranslationType.MontageRecordSubject) + DateTime.Now.ToDateFormat(), emailTxt,
                new List<string>() { recipientEMail }, new List<string>() { m_PdfFullName }))
            {
               // The typed address is stored on the customer's address only after the mail call
               // reports success.
               if (!string.IsNullOrEmpty(m_NewContactEMail))
                {
                    AddressContactRepository.SaveContactEMail(m_BookedTimeFlow.c_incident_id.customer_id.address_id,
                                                              m_NewContactEMail, "TELRIRIX-Mobil");
                }

                //Save Doc Info
                SaveDocInfoInTable();
            }

            
            // Runs whether or not the send succeeded.
            OnClosePage?.Invoke();
            if (m_IsOldTimeFlow)
            {
                PopPage();
            }
        }

        private async void InputContactEMail()
        {
            // Always starts empty, unlike the tap handler, which pre-fills the current label.
            string old_text = string.Empty;
          
            TextInputDialog dialog = new TextInputDialog(old_text);

            dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.EMail));
            await Navigation.PushPopupAsync(dialog);

            dialog.DoGetText = (obj_text) =>
            {
                // Blank input is ignored; the label shows the trimmed text, but m_NewContactEMail
                // keeps it untrimmed.
                if (!String.IsNullOrWhiteSpace(obj_text))
                {
                    m_RecipientEMail.SetRightLabelText(obj_text.Trim());
                    m_NewContactEMail = obj_text;
                }
            };
        }

        private async void SavePdfDocToCache()
        {
            if (ToPdfService.IsAvailable)
            {
                // The converter renders the web view's current content; the resulting file is then
                // copied into the cache under m_PdfName.
                ToFileResult pdfResult = await ToPdfService.ToPdfAsync(m_WebView, "output.pdf");

                if (pdfResult != null)
                {
                    // On failure the error is both shown and written to the error journal, and no
                    // PDF is cached.
                    if (pdfResult.IsError)
                    {
                        await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Fehler: die PDF-Datei kann nicht erstellt werden.\n" + pdfResult.Result.ToString(),
                            TranslationManager.GetTranslation(TranslationType.Ok));

                        SaveErrorJournal.SaveError("Fehler: die PDF-Datei kann nicht erstellt werden.\n" + pdfResult.Result.ToString());
                    }
                    else
                    {
                        var results = new MimeItemCollection().AddBytesFromFile("application/pdf", pdfResult.Result);

                        DependencyService.Get<INativeFunctions>().SaveToCache(m_PdfName, results, false);
                    }
                }
            }
            else if (CommonSettings.IsUWP)
            {
                //Cache Path
                var tempFileName = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, m_PdfName + ".html");
                // On this path no PDF is produced, so a later SaveDocInfoInTable finds no file and
                // shows its notice.
                DependencyService.Get<INativeFunctions>().SaveToXFile(tempFileName, this.m_HtmlText);
            }
        }

        private void SaveDocInfoInTable()
        {
            //Save doc
            if (!m_SaveToAnnexDoc)
                return;

            // Storing depends on the cached PDF existing; otherwise a notice is shown, without
            // being awaited.
            if (DependencyService.Get<INativeFunctions>()
               .FileExists(Path.Combine(FileSystem.CacheDirectory, m_PdfName)))
            {
                c_incident cIncidentObj = m_BookedTimeFlow.c_incident_id;
                // A PDF already linked to the incident under the same name is skipped, so saving
                // twice stores it once; a new one gets a GUID file reference sized from the cached
                // file and is moved into the document path under that GUID.
                if (FileRefRepository.GetFileFromCIncidentFileRef(cIncidentObj, m_PdfName) == null)
                {
                    //Save PDF
                    string newGuid = Guid.NewGuid().ToString();
                    //Datenbank Eintrag
                    TakePhotoProvider.SaveFileInTable(cIncidentObj, m_PdfName, newGuid, new FileInfo(m_PdfFullName).Length);
                    //Cache in richtiges Verzeichnis verschieben (Moving file in Real Directory)
                    DependencyService.Get<INativeFunctions>()
                     .SavecFileTodDocPath(Path.Combine(FileSystem.CacheDirectory, m_PdfName), 
                                          Path.Combine(CommonSettings.TELRIRIXMobilDocPath, newGuid), false);
                }
            }
            else
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Notice),
                                 "Die PDF-Datei wurde nicht gefunden und kann nicht als Dokument gespeichert werden.", 
                                 TranslationManager.GetTranslation(TranslationType.Ok));
            }
        }

        /// <summary>
        /// Save stores the document without sending any mail.
        /// </summary>
        private void OnTimeFlowPdfSaveButtonClicked()
        {
            SaveDocInfoInTable();
            OnClosePage?.Invoke();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Fires on every disappearance, including after Save or Send have already invoked it.
            OnClosePage?.Invoke();
        }
    }
}

/*
 * Builds an HTML summary report for one booked time_flow record, shows it in a WebView, and offers
 * a toolbar action that either shows existing signatures or starts signing. The template arrives
 * from the native layer as a list of lines. FillParameterDict and FillDataTables collect single
 * values and per-row lists from the repositories, and remove marked template sections whose tables
 * would be empty. RenderHtmlPage then joins each [ ... ] block into one line, repeats it once per
 * row index while HtmlReplaceParam can fill it, and fills the remaining {NAME} placeholders.
 * RenderPage runs these steps in that order, joins the lines into one HTML string and keeps it in
 * the WebView's BindingContext, where the share methods read it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using Forms9Patch;
using HtmlAgilityPack;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ShareFileRequest = Xamarin.Essentials.ShareFileRequest;
using static Calnotor.ERP.Shared.ClosedStateType;
using CommonSettings = DorveRio.Common.CommonSettings;

namespace DorveRio.Ui.Pages
{
    public class HtmlReportPage : TELRIRIXContentPage
    {
        /// <summary>
        /// Source of all report data; its c_incident_id, customer_id and company_id relations are
        /// dereferenced without null checks.
        /// </summary>
        time_flow m_BookedTimeFlow;
        scheduler_appointment m_Appointment;
        /// <summary>
        /// Set only when FillDataTables finds a measurement record for the booked record; otherwise
        /// it stays null, and FillDataTables tests for that before dropping the AUFMASS section.
        /// </summary>
        IQueryable<osm_pos> m_OsmPosList;
        WebView m_WebView;
        /// <summary>
        /// removeTableHeader replaces this list and RenderHtmlPage edits it in place, so after
        /// RenderPage it holds the filled report lines rather than the raw template.
        /// </summary>
        private List<String> HtmlTemplate;
        /// <summary>
        /// Values for plain placeholders {NAME}; the same value is used wherever that name appears.
        /// </summary>
        private Dictionary<String, String> htmlParameter = new Dictionary<string, string>();
        /// <summary>
        /// Values for row placeholders, whose names contain '$'; entry k of each list fills the
        /// k-th copy of a repeated row.
        /// </summary>
        private Dictionary<String, List<String>> htmlParameterDict = new Dictionary<string, List<string>>();

        public HtmlReportPage(time_flow timeFlow, scheduler_appointment appointment = null)
        {
            m_BookedTimeFlow = timeFlow;
            m_Appointment = appointment;

            // Copied into a List because later steps remove and insert entries.
            var myArray = DependencyService.Get<INativeFunctions>().GetHtmlTemplate();
            HtmlTemplate = new List<String>(myArray);

			m_WebView = new WebView();



            // Rendering starts in the constructor, so m_BookedTimeFlow and m_WebView must be
            // assigned before this point.
            RenderTitle(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.AMZusammenfassung));
            RenderToolbar();
            RenderPage();
        }

        private Boolean FillParameterDict()
        {
            // The customer's own address is the default receiver; a delivery relation with a sub
            // address overrides it.
            address receiver = m_BookedTimeFlow.c_incident_id.customer_id.address_id;
            if (m_BookedTimeFlow.c_incident_id.delivery_address_rel_id?.sub_address_id != null)
                receiver = m_BookedTimeFlow.c_incident_id.delivery_address_rel_id.sub_address_id;

            // Dictionary.Add throws ArgumentException on an existing key, so both dictionaries
            // must be empty when this runs. ADR1_4 and ADR1_5 get empty strings so that their
            // placeholders resolve to nothing rather than throwing KeyNotFoundException in
            // HtmlReplaceParam.
            htmlParameter.Add("INCIDENTNR", HtmlText(m_BookedTimeFlow.c_incident_id.number ?? ""));
            htmlParameter.Add("CUSTOMERNR", HtmlText(m_BookedTimeFlow.c_incident_id.customer_id.number ?? ""));
            htmlParameter.Add("ADR1_1", HtmlText(receiver.name));
            htmlParameter.Add("ADR1_2", HtmlText(receiver.street));
            htmlParameter.Add("ADR1_3", HtmlText(receiver.city));
            htmlParameter.Add("ADR1_4", "");
            htmlParameter.Add("ADR1_5", "");

            // Every row key gets an empty list up front because HtmlReplaceParam indexes
            // htmlParameterDict directly. A section with no data then produces rows that fill to
            // "" and are dropped.
            htmlParameterDict.Add("WORKDATE$", new List<string>());
            htmlParameterDict.Add("WORKFROM$", new List<string>());
            htmlParameterDict.Add("WORKTO$", new List<string>());
            htmlParameterDict.Add("WORKWHO$", new List<string>());
            htmlParameterDict.Add("MQUANTITY$", new List<string>());
            htmlParameterDict.Add("MUNIT$", new List<string>());
            htmlParameterDict.Add("MNR$", new List<string>());
            htmlParameterDict.Add("MDESCR$", new List<string>());
            htmlParameterDict.Add("LQUANTITY$", new List<string>());
            htmlParameterDict.Add("LUNIT$", new List<string>());
            htmlParameterDict.Add("LNR$", new List<string>());
            htmlParameterDict.Add("LDESCR$", new List<string>());
            htmlParameterDict.Add("PQUANTITY$", new List<string>());
            htmlParameterDict.Add("PUNIT$", new List<string>());
            htmlParameterDict.Add("PNR$", new List<string>());
            htmlParameterDict.Add("PDESCR$", new List<string>());
            htmlParameterDict.Add("XROOM$", new List<string>());
            htmlParameterDict.Add("XPOS$", new List<string>());
            htmlParameterDict.Add("XQUANTITY$", new List<string>());
            htmlParameterDict.Add("XUNIT$", new List<string>());
            htmlParameterDict.Add("XDESCR$", new List<string>());

            // TASK is inserted without HtmlText, so the rich text keeps its markup; a null value
            // becomes empty text on substitution.
            htmlParameter.Add("TASK", m_BookedTimeFlow.work_description_rich_text_id);
            return true;
        }

        private static String HtmlText(String value)
        {
            // Escapes markup characters in database text. Null stays null, and HtmlReplaceParam
            // later inserts it as empty text.
            return value == null ? null : HtmlAgilityPack.HtmlDocument.HtmlEncode(value);
        }
		
		/// <summary>
		/// Appends one entry per report row to the matching lists in htmlParameterDict. Lists that
		/// share a prefix, such as MQUANTITY$, MUNIT$, MNR$ and MDESCR$, always receive the same
		/// number of entries, so their columns stay aligned.
		/// </summary>
		private void FillDataTables() 
		{
			// Read data from DB
            var data_time_flow = TimeFlowPosRepository.GetTimeFlowPos(m_BookedTimeFlow).OrderBy(t => t.work_date);;
			var data_time_flow_articles = TimeFlowArticleRepository.ObjectsToPushSync(m_BookedTimeFlow);
			var data_time_flow_sets = TimeFlowSetRepository.ObjectsToPushSync(m_BookedTimeFlow);
			var data_time_flow_charges = TimeFlowChargeRepository.ObjectsToPushSync(m_BookedTimeFlow);
            var data_osm = OsmRepository.FindTimeFlowOsm(m_BookedTimeFlow);
            if(data_osm != null)
                m_OsmPosList = OsmPosRepository.GetOsmPosList(data_osm).OrderBy(a => a.boq_pos_id);;

			// Entferne Header, wenn die Tabelle keine Daten beinhaltet
            if (string.IsNullOrEmpty(m_BookedTimeFlow.work_description_rich_text_id))
				HtmlTemplate = removeTableHeader("TASKTABLE");

			// The material section is dropped when there are no articles or when
			// ShowArticlesInTimeFlowReport is anything but 0; the article rows below are filled
			// only under the reverse condition.
			if (!data_time_flow_articles.Any() || DeviceConfig.ShowArticlesInTimeFlowReport != 0)
				HtmlTemplate = removeTableHeader("MATERIAL");

			if (!data_time_flow_sets.Any())
				HtmlTemplate = removeTableHeader("LEISTUNGEN");

			if (!data_time_flow_charges.Any())
				HtmlTemplate = removeTableHeader("PAUSCHALEN");

			if (m_OsmPosList == null || !m_OsmPosList.Any())
				HtmlTemplate = removeTableHeader("AUFMASS");

			// Fülle Arbeitsstunden
			string strWorkFrom = DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.From);
			string strWorkTo = DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.To);
            // Company setting passed to the rounding helper for positions flagged use_work_value.
            int WorkValueTime = RepositoryItem.Company.GetCompanyWorkValueTime(m_BookedTimeFlow.company_id.id);
            if (data_time_flow.Any())
                foreach (var time_flow_pos in data_time_flow)
                {
                    // Defaults to the formatted raw duration, with a null duration counting as 0.
                    // It is replaced by the rounded work value when use_work_value is set.
                    var workTime = Utils.FormatSeconds(time_flow_pos.duration.GetValueOrDefault());
                    if(time_flow_pos.use_work_value)
                        workTime = RoundetWorkTime.GetWorkValueFromDuration(WorkValueTime, time_flow_pos.duration.GetValueOrDefault()); 
                    // Each position produces two rows. The first holds date, start, end, and the
                    // employee with work time; the second has empty date, from and to cells and
                    // the time type name under WORKWHO$. Two positions therefore give four entries
                    // per list, and the work row is repeated four times.
                    htmlParameterDict["WORKDATE$"].Add(string.Format("{0} {1}", HelperClass.GetDayOfDate(time_flow_pos.work_date), time_flow_pos.work_date.ToDateFormat()));
                    htmlParameterDict["WORKDATE$"].Add("");

                    htmlParameterDict["WORKFROM$"].Add(string.Format("{0} {1}", strWorkFrom, time_flow_pos.work_start_time.HasValue ? Utils.FormatSeconds(time_flow_pos.work_start_time.Value) : ""));
                    htmlParameterDict["WORKFROM$"].Add("");

                    htmlParameterDict["WORKTO$"].Add(string.Format("{0} {1}", strWorkTo, time_flow_pos.work_end_time.HasValue ? Utils.FormatSeconds(time_flow_pos.work_end_time.Value) : ""));
                    htmlParameterDict["WORKTO$"].Add("");

                    htmlParameterDict["WORKWHO$"].Add(HtmlText(string.Format("{0} {1} ({2})", time_flow_pos.employee_id.address_id.forename, time_flow_pos.employee_id.address_id.name, workTime)));
                    htmlParameterDict["WORKWHO$"].Add(HtmlText(time_flow_pos.time_type_id.name));
                }			

			// Fülle Artikel
			if (DeviceConfig.ShowArticlesInTimeFlowReport == 0 && data_time_flow_articles.Any())
            {
                foreach (var time_flow_article in data_time_flow_articles)
                {
                    // Articles linked to an article record take unit, number and description from
                    // it. Free-text articles use their own unit and rich text and leave the number
                    // empty.
                    if (time_flow_article.article_id != null)
                    {
                        htmlParameterDict["MQUANTITY$"].Add(String.Format("{0}", time_flow_article.quantity));
                        htmlParameterDict["MUNIT$"].Add(HtmlText(time_flow_article.article_id.article_unit_id?.unit_text ?? String.Empty));
                        htmlParameterDict["MNR$"].Add(HtmlText(time_flow_article.article_id.number));
                        // Descriptions are rich text and are inserted without encoding.
                        htmlParameterDict["MDESCR$"].Add(time_flow_article.article_id.rich_text_id1 ?? String.Empty);
                    }
                    else
                    {
                        htmlParameterDict["MQUANTITY$"].Add(String.Format("{0}", time_flow_article.quantity));
                        htmlParameterDict["MUNIT$"].Add(HtmlText(time_flow_article.article_unit_id?.unit_text ?? String.Empty));
                        htmlParameterDict["MNR$"].Add(String.Empty);
                        htmlParameterDict["MDESCR$"].Add(time_flow_article.rich_text_id ?? String.Empty);
                    }
                }
            }

            if (data_time_flow_sets.Any())
                foreach (var time_flow_set in data_time_flow_sets)
                {
                    htmlParameterDict["LQUANTITY$"].Add(String.Format("{0}", time_flow_set.quantity));
                    htmlParameterDict["LUNIT$"].Add(HtmlText(time_flow_set.article_id.article_unit_id?.unit_text ?? String.Empty));
                    htmlParameterDict["LNR$"].Add(HtmlText(time_flow_set.article_id.number));
                    htmlParameterDict["LDESCR$"].Add(time_flow_set.article_id.rich_text_id1 ?? String.Empty);
                }

			// Fülle Pauschalen
			if (data_time_flow_charges.Any())
                foreach(var time_flow_charge in data_time_flow_charges)
                {
                    htmlParameterDict["PQUANTITY$"].Add(String.Format("{0}", time_flow_charge.quantity));
                    // Here a missing unit or description is passed on as null, which
                    // HtmlReplaceParam inserts as empty text.
                    htmlParameterDict["PUNIT$"].Add(HtmlText(time_flow_charge.article_id.article_unit_id?.unit_text));
                    htmlParameterDict["PNR$"].Add(HtmlText(time_flow_charge.article_id.number));
                    htmlParameterDict["PDESCR$"].Add(time_flow_charge.article_id.rich_text_id1);
                }
            
			// Fülle Aufmaß
            if (data_osm != null)
                foreach (var osm_pos in m_OsmPosList)
                {
                    // Unit and quantity text come from BoqPosUnitText for the position's
                    // boq_pos_id.
                    var unit = BoqPosUnitText.GetBoqPosArticleUnit(osm_pos.boq_pos_id);
                    var qty = BoqPosUnitText.GetStringPosQuantity(osm_pos);
                    htmlParameterDict["XROOM$"].Add(HtmlText(osm_pos.osm_room_id.name));
                    htmlParameterDict["XPOS$"].Add(HtmlText(osm_pos.boq_pos_id.pos_number));
                    htmlParameterDict["XQUANTITY$"].Add(HtmlText(qty ?? ""));
					htmlParameterDict["XUNIT$"].Add(HtmlText(unit));
					htmlParameterDict["XDESCR$"].Add(osm_pos.boq_pos_id.short_rich_text_id);
				}
		}

		private List<String> removeTableHeader(String tname)
		{
            List<String> myResult = new List<string>();
            String reTName = "@" + tname + "@";
            String reTNameEnd = "@/" + tname + "@";

            Boolean bContinue = true;
            for (int i = 0; i < HtmlTemplate.Count; i++)
            {
                // The start test runs before the end test, so a line holding both markers is
                // dropped and copying resumes with the next line.
                if (HtmlTemplate[i].Contains(reTName))
                    bContinue = false;
                if (HtmlTemplate[i].Contains(reTNameEnd))
                    bContinue = true;
                else if (bContinue)
                    myResult.Add(HtmlTemplate[i]);
            }
            return myResult;
        }

        /// <summary>
        /// Replaces each {NAME} in the line, resuming after each inserted value, until none are
        /// left. A name containing '$' is a row value and takes entry actIx of its list, or empty
        /// when the list is shorter. A line with row placeholders where no list reached actIx
        /// returns "". RenderHtmlPage uses that empty result to stop repeating the row. A line with
        /// only plain placeholders, or none, is returned filled. An opening brace without a closing
        /// one also yields "".
        /// </summary>
        private String HtmlReplaceParam(String quelle, int actIx)
        {
            String result;
            // myIndex is -1 while no placeholder has been seen. It becomes 0 once a row
            // placeholder appears and none has had a value, and rises above 0 after any filled row
            // value or any plain placeholder. A plain placeholder sets it to 1, so a line
            // containing one is always returned filled.
            int myIndex = -1;
            int myFrom = 0;

            while (true)
            {
                int myBegin = quelle.IndexOf('{', myFrom);
                if (myBegin == -1)
                    break;

                int myEnd = quelle.IndexOf('}', myBegin);
                if (myEnd == -1)
                    return "";
                // Example: in "<td>{MNR$}</td>", myBegin is 4 and myEnd 9, giving the name MNR$.
                // With actIx 1 and the list ["A1","B2"], the line becomes "<td>B2</td>" and myFrom
                // becomes 4+2=6.
                String myParamName = quelle.Substring(myBegin + 1, myEnd - myBegin - 1);

                if (myParamName.IndexOf('$') != -1)
                {
                    if (myIndex == -1)
                        myIndex = 0;
                    if (actIx < htmlParameterDict[myParamName].Count)
                    {
                        myIndex++;
                        result = htmlParameterDict[myParamName][actIx];
                    }
                    else
                        result = String.Empty;
                }
                else
                {
                    myIndex = 1;
                    // Plain names must exist in htmlParameter and row names in htmlParameterDict.
                    // An unknown name throws KeyNotFoundException, which RenderPage catches and
                    // shows.
                    result = htmlParameter[myParamName];
                }
                // Scanning resumes after the inserted value, so braces inside it are kept as they
                // are.
                quelle = quelle.Substring(0, myBegin) + result + quelle.Substring(myEnd + 1);
                myFrom = myBegin + (result?.Length ?? 0);
            }

            if (myIndex != 0)
                return quelle;
            else
                return "";
        }

        /// <summary>
        /// Expands the template in two passes, then hands the result to the native layer.
        /// </summary>
        public void RenderHtmlPage()
        {
            // Join [ ] Rows
            for (int i = 0; i < HtmlTemplate.Count(); i++)
            {
                String actString = HtmlTemplate[i];
                String joinString = "";
                if (actString.IndexOf('[') != -1)
                {
                    while (true)
                    {
                        joinString += actString;
                        HtmlTemplate.RemoveAt(i);
                        // The ']' test runs on the line just appended, so a line containing both
                        // brackets closes its own block.
                        if (actString.IndexOf(']') != -1)
                            break;
                        actString = HtmlTemplate[i];
                    }
                    HtmlTemplate.Insert(i, joinString);
                }
            }

            // Second pass: each joined block is replaced by filled copies for actIx 0, 1, 2 and so
            // on, until HtmlReplaceParam returns "". For example, WORKDATE$ with four entries
            // yields four copies, and the fifth call ends the loop. With empty lists no copy is
            // inserted and the block disappears.
            for (int j = 0; j < HtmlTemplate.Count(); j++)
            {
                if (HtmlTemplate[j].IndexOf('[') != -1)
                {
                    String joinParams = HtmlTemplate[j];
                    HtmlTemplate.RemoveAt(j);
                    String res;
                    int actIx = 0;
                    do
                    {
                        res = HtmlReplaceParam(joinParams, actIx++);
                        // Inserting at j++ keeps the copies in order and leaves j just past them.
                        if (res != String.Empty)
                            HtmlTemplate.Insert(j++, res);
                    } while (res != String.Empty);
                    // Offsets the loop's j++ so the next iteration lands on the first line after
                    // the copies; the copies still contain '[' and would otherwise be expanded
                    // again.
                    j--;
                    continue;
                }
                // Lines outside row blocks are filled with actIx 0. A line whose only placeholders
                // are row names with empty lists becomes "".
                if (HtmlTemplate[j].IndexOf('{') != -1)
                    HtmlTemplate[j] = HtmlReplaceParam(HtmlTemplate[j], 0);
            }


            DependencyService.Get<INativeFunctions>().SetHtmlTemplate(HtmlTemplate);
        }

        public override void DisposePage()
        {
            m_BookedTimeFlow = null;
            m_Appointment = null;
            m_OsmPosList = null;
            m_WebView = null;
        }

        public override void RenderPage()
        {
            try
            {
                // Deletes any earlier printresult.pdf in the document folder before rendering;
                // ShareContent1 writes and shares a file under that name.
                var path = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, "printresult.pdf");
                if (DependencyService.Get<INativeFunctions>().FileExists(path))
                    DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(path);
                // The order matters: the lists must exist before FillDataTables appends to them,
                // and empty sections must be removed before RenderHtmlPage expands rows.
                FillParameterDict();
                FillDataTables();
                RenderHtmlPage();

                // Lines are joined without separators, so line breaks come only from the template
                // content itself.
                var htmlSource = new HtmlWebViewSource
                {
                    Html = string.Join(string.Empty, HtmlTemplate.ToArray())
                };

                var urlLogo = TimeFlowReportHelper.GetCompanyAddressHtmlText(m_BookedTimeFlow.company_id);
                // The logo marker is replaced after expansion with the company address HTML from
                // TimeFlowReportHelper.
                htmlSource.Html = htmlSource.Html.Replace("<!--@LOGOIMAGE@-->", urlLogo);

				m_WebView.Source = htmlSource;
                // Keeps the final HTML string; ShareContent reads it back from here.
                m_WebView.BindingContext = htmlSource.Html;
                Content = m_WebView;
            }
            catch (Exception ex)
            {
                Content = new Xamarin.Forms.Label { Text = ex.Message };
            }
        }

        public override void RenderToolbar()
        {
            // The single toolbar item uses the signature icon and runs BookTimeFlow when tapped.
            ToolbarItems.Add(new ToolbarItem(DorveRio.BaseObjects.Translation.TranslationManager.GetTranslation(TranslationType.Signatur), "control_signature.png", BookTimeFlow, ToolbarItemOrder.Primary, 1));
        }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        /// <summary>
        /// Converts the WebView contents to PDF through Forms9Patch when the platform supports it,
        /// and stores the bytes as printresult.pdf through Utils.SaveByteArrayToAnnex. If
        /// conversion is unavailable or reports an error, nothing is shared.
        /// </summary>
        private async void ShareContent1()
        {
            var webViewSource = new HtmlWebViewSource();
            if (ToPdfService.IsAvailable)
            {
                var result = await m_WebView.ToPdfAsync("output.pdf");

                if (result != null && !result.IsError)
                {
                    var mimeItems = new MimeItemCollection();
                    var mis = mimeItems.AddBytesFromFile("application/pdf", result.Result);

                    Utils.SaveByteArrayToAnnex("printresult.pdf", mis);
                    var path = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, "printresult.pdf");
                    // Shares only when a file exists at the document-folder path that RenderPage
                    // clears.
                    if (File.Exists(path))
                    {
                        await Xamarin.Essentials.Share.RequestAsync(new ShareFileRequest
                        {
                            Title = "A/M Zusammenfassung",
                            File = new Xamarin.Essentials.ShareFile(path)
                        });
                    }
				}
            }
        }

        /// <summary>
        /// Shares the report as plain text. The HTML stored in BindingContext is parsed with
        /// HtmlAgilityPack, its inner text is taken, and marker strings that may remain in it are
        /// stripped.
        /// </summary>
        private async void ShareContent()
        {
            var htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(m_WebView.BindingContext as string);
            var text = htmlDoc.DocumentNode.InnerText;
            text = text.Replace("<!DOCTYPE html PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\">", "");
            // The br marker becomes a CRLF line break in the shared text.
            text = text.Replace("<!-- br -->", "\r\n");
            text = text.Replace("<!--]-->", "");
            text = text.Replace("<!--[-->", "");
            text = text.Replace("<!--]--> &nbsp;", "");
            text = text.Replace("<!--@TASKTABLE@-->", "");
            text = text.Replace("<!--@/TASKTABLE@-->", "");
            text = text.Replace("<!--@MATERIAL@-->", "");
            text = text.Replace("<!--@/MATERIAL@-->", "");
            text = text.Replace("<!--@LEISTUNGEN@-->", "");
            text = text.Replace("<!--@/LEISTUNGEN@-->", "");
            text = text.Replace("<!--@PAUSCHALEN@-->", "");
            text = text.Replace("<!--@/PAUSCHALEN@-->", "");
            text = text.Replace("<!--@AUFMASS@-->", "");
            text = text.Replace("<!--@/AUFMASS@-->", "");
            text = text.Replace("<!--@SIGNPART@-->", "");
            // The heading text is replaced with the company's name. With a missing company or
            // address, the null concatenates as empty text and leaves " / Zusammenfassung".
            text = text.Replace("TELRIRIXMobil / Zusammenfassung", m_BookedTimeFlow.company_id?.address_id?.name + " / Zusammenfassung\n");
            text = text.Replace("durchgef&uuml;hrt", "durchgeführt");
            text = text.Replace("Ausgef&uuml;hrte", "Ausgeführte");
            text = text.Replace("Aufma&szlig;", "Aufmaß");
            // Non-breaking space entities become plain spaces. This runs after the marker
            // replacements that include &nbsp;.
            text = text.Replace("&nbsp;", " ");

            await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
            {
                Title = "A/M Zusammenfassung",
				Text = text,
				Subject = "TELRIRIXMobil - A/M Zusammenfassung"
			});
        }

        /// <summary>
        /// An already signed record opens ShowSignaturePage with both stored signature images and
        /// the failure reason's description. Any other closed state goes to
        /// SignaturePage.BookSignTimeFlow with this page and the appointment.
        /// </summary>
        private void BookTimeFlow()
        {
            if (m_BookedTimeFlow.closed_state == signatured)
            {
                PushPage(new ShowSignaturePage(m_BookedTimeFlow.signature_employee_image, m_BookedTimeFlow.signature_customer_image, m_BookedTimeFlow.signature_failure_reason_id?.description));
                return;
            }

            SignaturePage.BookSignTimeFlow(this, m_BookedTimeFlow, m_Appointment);
        }
    }
}

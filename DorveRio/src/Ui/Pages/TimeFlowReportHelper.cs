/*
 * Produces HTML fragments for a time flow report: a signature block with the date and with
 * signature images written to the app cache, a company address footer and an empty logo.
 * IsTimeFlowCloseWithSiganture tells callers whether the time flow reached the Accepted closed
 * state that the signing flow sets.
 */
using System;
using System.IO;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using Xamarin.Essentials;
using Xamarin.Forms;
using Calnotor.BO;

namespace DorveRio.Ui.Pages
{
    public static class TimeFlowReportHelper
    {
        /// <summary>
        /// True only for ClosedStateType.Accepted; every other state gives false.
        /// </summary>
        public static bool IsTimeFlowCloseWithSiganture(time_flow bookedTimeFlow)
        {
            if (bookedTimeFlow.closed_state == Calnotor.ERP.Shared.ClosedStateType.Accepted)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the signature block of the report. XDATE$ gets the date, XSIGNTECHNIKER$ the cache
        /// path of the employee signature, XSIGNCLIENT$ the customer signature image, the failure
        /// reason or nothing.
        /// </summary>
        public static string TimeFlowReportGetAdditionalHtml(time_flow bookedTimeFlow)
        {
            // Each placeholder is replaced below. XSIGNTECHNIKER$ sits inside an img src, while
            // XSIGNCLIENT$ fills a table cell and receives a whole img element or plain text.
            var additionalHtmlForTimeflow = @"<big style = 'font-weight: bold;'><span style = 'font-family: Arial;'><br></span></big></span></big><table style = 'text-align: left; width: 100%; height: 32px;' border = '0' cellpadding = '2' cellspacing = '2'><tbody><tr><td style='font-family: Arial; text-align: center; vertical-align: bottom; font-weight: bold; width: 30%;'>XDATE$</td><td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td><td style='font-family: Arial; text-align: center; vertical-align: bottom; width: 60%;'>XSIGNCLIENT$</td></tr><tr><td style='font-family: Arial; font-weight: bold; width: 30%; vertical-align: top; text-align: center;'><hr style='width: 100%; height: 2px;'>DATUM<br><br><br></td><td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td><td style='font-family: Arial; width: 60%; vertical-align: top; text-align: center;'><hr style='width: 100%; height: 2px;'><strong>Unterschrift des Kunden</strong><br><span style = 'font-family: Arial;'><font size='2'>Der Auftrag, das o. a. benötigte Material, die ordnungsgemäße Ausführung der Arbeiten und die o. a. Arbeitsstunden werden hiermit bestätigt und anerkannt.</font></span><br><br><br></td></tr><tr><td style='font-family: Arial; font-weight: bold; width: 30%;'>&nbsp;</td><td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td><td style='font-family: Arial; text-align: center; vertical-align: bottom; width: 60%;'><img src='XSIGNTECHNIKER$' width='30%'></td></tr><tr><td style='font-family: Arial; font-weight: bold; width: 30%;'>&nbsp;</td><td style='font-family: Arial; font-weight: bold; width: 10%;'>&nbsp;</td><td style='font-family: Arial; width: 60%; text-align: center;'><hr style='width: 100%; height: 2px;'><strong>Unterschrift des Technikers<br></strong></td></tr></tbody></table>";

            //save images
            string sig_client = Path.Combine(FileSystem.CacheDirectory, "signcustomer.png");
            // The file names in the cache directory are fixed, so each call overwrites the images
            // written for the previous report.
            string sig_emp = Path.Combine(FileSystem.CacheDirectory, "signemp.png");
            if (bookedTimeFlow.signature_customer_image != null)
                DependencyService.Get<INativeFunctions>().SaveToCache(sig_client, bookedTimeFlow.signature_customer_image, true);
            // The employee image is written on every call, the customer image only when present.
            DependencyService.Get<INativeFunctions>().SaveToCache(sig_emp, bookedTimeFlow.signature_employee_image, true);

            // The date falls back to app_modified_date when no customer signing date exists.
            var dtsign = bookedTimeFlow.app_modified_date;
            if (bookedTimeFlow.signature_customer_date != null) dtsign = bookedTimeFlow.signature_customer_date.Value;

            //HTML
            additionalHtmlForTimeflow = additionalHtmlForTimeflow.Replace("XDATE$", dtsign.ToDateFormat());
            additionalHtmlForTimeflow = additionalHtmlForTimeflow.Replace("XSIGNTECHNIKER$", sig_emp);

            // Precedence is the customer image first, then the failure reason's description, then
            // an empty cell.
            if (bookedTimeFlow.signature_customer_image != null) additionalHtmlForTimeflow = additionalHtmlForTimeflow.Replace("XSIGNCLIENT$", "<img src='" + sig_client + "' width='30%'>");
            else if (bookedTimeFlow.signature_failure_reason_id != null) additionalHtmlForTimeflow = additionalHtmlForTimeflow.Replace("XSIGNCLIENT$", bookedTimeFlow.signature_failure_reason_id.description);
            else additionalHtmlForTimeflow = additionalHtmlForTimeflow.Replace("XSIGNCLIENT$", "");

            return additionalHtmlForTimeflow;
        }

        /// <summary>
        /// Builds a one-line footer 'full_name - street - full_city' in 8px Arial; without an
        /// address the result is an empty string.
        /// </summary>
        public static string GetCompanyAddressHtmlText(company companyObj)
        {
            if (companyObj.address_id != null)
            {
                var footer = $"{companyObj.address_id.full_name} - {companyObj.address_id.street} - {companyObj.address_id.full_city}";
                return $@"<table style = 'text-align: left; width: 100%; vertical-align: top;' border = '0' cellpadding = '2' cellspacing = '2'><tbody><tr><td width='100%'>" +
                        $@"<span style='font-family: Arial; font-size: 8px'>{footer}</span>" +
                        $@"<br /><hr vertical-align='top'></td></tr></tbody></table>";
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetLogoHtmlText()
        {
            // Returns an empty string on every call, so the report gets no logo markup.
            return string.Empty;
        }

    }

}

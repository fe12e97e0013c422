/*
 * Drives the signing of a booked time_flow. BookSignTimeFlow decides whether the work counts as
 * done, either through a two-option list dialog (when there is an appointment and the completion
 * permission) or through a yes/no alert. ShowSignaturePage then chains pads and dialogs through
 * callbacks: the employee signature first, then an optional customer satisfaction dialog and the
 * customer signature. ExecuteSignature writes everything in one write transaction, and
 * CloseAllDetailPage may open the report page before hiding the detail pages. ShowSignaturPage is
 * a separate entry that collects only a customer signature for an osm record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    public static class SignaturePage
    {
        /// <summary>
        /// Asks whether the work is done, and the answer becomes workDone; either button leads on
        /// to the signature pages.
        /// </summary>
        private static async void ShowWorkDoneInfo(TELRIRIXContentPage navPage, time_flow timeFlowObj, bool isNoCustomerSign) 
        {
            if (await navPage.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.SignTimeFlowWorkDoneText), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No)))
            {                
                ShowSignaturePage(navPage, timeFlowObj, true, isNoCustomerSign);
            }
            else
                {
                ShowSignaturePage(navPage, timeFlowObj, false, isNoCustomerSign);
            }
        }
        /// <summary>
        /// Each step registers the next one as a callback on the page or popup it pushes, so
        /// nothing is saved until the last pad reports back. When workDone is true a customer
        /// signature is always requested, even if isNoCustomerSign is set.
        /// </summary>
        public static void ShowSignaturePage(TELRIRIXContentPage navPage, time_flow bookedTimeFlow, bool workDone = false, bool isNoCustomerSign = false, scheduler_appointment appointment = null)
        {
            SignaturePadProvider signaturePad;

            // Employee
            signaturePad = new SignaturePadProvider(SignaturePadType.Employee);
            navPage.PushPage(signaturePad);
            signaturePad.DoGetSignature = ((employee_signaturecode, employee_name, employee_failure_reason) =>
            {
                SignaturePadProvider customerSignaturePad;

                // Customer
                if (workDone)
                {
                    // The satisfaction dialog appears only when IsProfiOrEnterprise is true; on
                    // the other paths the satisfaction is saved as null.
                    if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
                    {
                        // The dialog's flag is true only when the company's helper value equals
                        // "E", and a missing company gives false through the null-conditional.
                        var csDialog = new CustomerSatisfactionDialog(bookedTimeFlow.company_id?.time_flow_customer_satisfaction_validation_helper == "E");
                        navPage.Navigation.PushPopupAsync(csDialog, true);
                        csDialog.DoGetCustomerSatisfaction = ((CustomerSatisfactionType? satisfactionType) =>
                        {
                            // customer_id is read from the incident, so c_incident_id must be set
                            // on every path that asks for a customer signature.
                            customerSignaturePad = new SignaturePadProvider(SignaturePadType.Customer, bookedTimeFlow.c_incident_id.customer_id);
                            navPage.PushPage(customerSignaturePad);
                            customerSignaturePad.DoGetSignature = ((customer_signaturecode, customer_name, customer_failure_reason) =>
                            {
                                // The argument true records the work as done, matching this
                                // branch.
                                ExecuteSignature(bookedTimeFlow, employee_signaturecode, customer_signaturecode, employee_name, customer_name, customer_failure_reason, satisfactionType, true, appointment);
                                CloseAllDetailPage(navPage, bookedTimeFlow);
                            });
                        });
                    }
                    else
                    {
                        customerSignaturePad = new SignaturePadProvider(SignaturePadType.Customer, bookedTimeFlow.c_incident_id.customer_id);
                        navPage.PushPage(customerSignaturePad);
                        customerSignaturePad.DoGetSignature = ((customer_signaturecode, customer_name, customer_failure_reason) =>
                        {
                            ExecuteSignature(bookedTimeFlow, employee_signaturecode, customer_signaturecode, employee_name, customer_name, customer_failure_reason, null, true, appointment);
                            CloseAllDetailPage(navPage, bookedTimeFlow);
                        });
                    }
                }
                else
                {
                    // When the work is not done and only no-customer-signature time types are
                    // booked, the flow ends after the employee pad with no customer data.
                    if (isNoCustomerSign)
                    {
                        // Saves with no customer image, an empty customer name, no failure reason
                        // and no satisfaction; workDone is false here.
                        ExecuteSignature(bookedTimeFlow, employee_signaturecode, null, employee_name, string.Empty, null, null, workDone, appointment);
                        CloseAllDetailPage(navPage, bookedTimeFlow);
                    }
                    else
                    {
                        customerSignaturePad = new SignaturePadProvider(SignaturePadType.Customer, bookedTimeFlow.c_incident_id.customer_id);
                        navPage.PushPage(customerSignaturePad);
                        customerSignaturePad.DoGetSignature = ((customer_signaturecode, customer_name, customer_failure_reason) =>
                        {
                            // Passes workDone, which is false in this branch.
                            ExecuteSignature(bookedTimeFlow, employee_signaturecode, customer_signaturecode, employee_name, customer_name, customer_failure_reason, null, workDone, appointment);
                            CloseAllDetailPage(navPage, bookedTimeFlow);
                        });
                    }
               }
            });
        }
        public static async void BookSignTimeFlow(TELRIRIXContentPage page, time_flow timeFlowObj, scheduler_appointment AppointmentObj)
        {
            // auftragerledigt holds whether the incident's accept_state is Accepted; only then can
            // the appointment dialog appear.
            bool auftragerledigt = timeFlowObj.c_incident_id.accept_state == AcceptanceType.Accepted;
            // Computed once here and handed through both paths to ShowSignaturePage.
            bool IsNoCustomerSign = TimeFlowRepository.HasOnlyNoneCustomerSignatureTimeType(timeFlowObj);            
            if (auftragerledigt)
            {
                // Without an appointment or without the completion permission, the yes/no alert is
                // used instead.
                if (AppointmentObj != null && PermissionManager.HasPermission(DeviceUserPermissions.App_tat_APPOINTMENT_COMPLETE))
                {
                    var dialog = new StringListDialog(
                        new List<string>
                        {
                            TranslationManager.GetTranslation(TranslationType.IncidentFinished),
                            TranslationManager.GetTranslation(TranslationType.IncidentFinishedAppointmentComplete),
                        },
                        false,
                        true);
                    await page.Navigation.PushPopupAsync(dialog, true);

                    // SaveClose runs when the dialog is confirmed and maps the chosen entries back
                    // to flags.
                    dialog.SaveClose = () =>
                    {
                        bool appointmentConsidered = false;
                        bool isWorkDone = false;

                        // Entries are matched by their translated text. An empty selection leaves
                        // both flags false and leads to a not-done signing without the
                        // appointment.
                        foreach (var item in dialog.SelectedItems)
                        {
                            if (item == TranslationManager.GetTranslation(TranslationType.IncidentFinished))
                            {
                                isWorkDone = true;
                            }
                            else if (item == TranslationManager.GetTranslation(TranslationType.IncidentFinishedAppointmentComplete))
                            {
                                appointmentConsidered = true;
                            }
                        }

                        // Choosing appointment completion also counts as finishing the incident;
                        // only then is the appointment passed on and marked completed.
                        if (appointmentConsidered)
                        {
                            isWorkDone = true;
                        }
                       
                        // The appointment is passed only when its completion was picked;
                        // otherwise null leaves its completion status unchanged.
                        ShowSignaturePage(page, timeFlowObj, isWorkDone, IsNoCustomerSign, appointmentConsidered ? AppointmentObj : null);
                    };
                }
                else
                {
                    // Accepted incidents without an appointment or without the permission fall
                    // back to the same yes/no question as non-accepted ones.
                    ShowWorkDoneInfo(page, timeFlowObj, IsNoCustomerSign);
                }

            }
            else
            {
                ShowWorkDoneInfo(page, timeFlowObj, IsNoCustomerSign);
            }

        }

        /// <summary>
        /// Collects only a customer signature for an osm record. If the callback delivers neither a
        /// signature nor a failure reason, nothing is saved and the detail pages stay open.
        /// </summary>
        public static void ShowSignaturPage(TELRIRIXContentPage navPage, customer customerObj, osm osmObject)
        {
            var signaturePad = new SignaturePadProvider(SignaturePadType.Customer, customerObj);
            navPage.PushPage(signaturePad);
            signaturePad.DoGetSignature = ((customer_signaturecode, customer_name, customer_failure_reason) =>
            {
                ITableTransaction ta;

                if (customer_failure_reason != null || customer_signaturecode != null)
                {
                    using (ta = CommonSettings.DbRepository.BeginWrite())
                    {
                        // signature_customer is set in both cases, so it also marks a refusal that
                        // carries only a failure reason; when both arrive, the failure reason wins
                        // over the image.
                        osmObject.signature_customer = true;
                        if (customer_failure_reason != null)
                        {
                            osmObject.signature_failure_reason_id = customer_failure_reason;
                        }
                        else
                        {

                            osmObject.signature_customer_image = customer_signaturecode;
                            osmObject.signature_customer_name = customer_name;
                        }
                        CommonSettings.DbRepository.SaveObj(osmObject);
                        ta.Commit();
                    }

                    CommonSettings.MasterDetailPage.HideAllDetailPages();
                }
            });
        }

        /// <summary>
        /// Only ever sets osm_submitted to true; with no osm, or an osm without positions, the
        /// existing value is kept.
        /// </summary>
        private static void SetOsmSubmitted(time_flow bookedTimeFlow, osm osmObj)
        {
            if (osmObj != null && OsmPosRepository.GetOsmPosList(osmObj).Any())
            {
                // OSM with elements
                bookedTimeFlow.osm_submitted = true;
            }
        }

        /// <summary>
        /// Always returns true. The osm is looked up before the transaction opens, and the writes
        /// for the time flow, the osm and the appointment share one commit. Logging and GPS saving
        /// run only after that commit.
        /// </summary>
        private static bool ExecuteSignature(time_flow bookedTimeFlow, byte[] employeeSignature, byte[] customerSignature, string employeeName, string customerName, signature_failure_reason failureReason, CustomerSatisfactionType? type, bool workDone, scheduler_appointment appointment = null)
        {
            var tFlowOSM = OsmRepository.FindTimeFlowOsm(bookedTimeFlow);

            using (var ta = CommonSettings.DbRepository.BeginWrite())
            {
                // Assigned unconditionally, so a null failure reason clears any earlier one.
                bookedTimeFlow.signature_failure_reason_id = failureReason;

                // A null employee signature leaves the earlier employee values untouched.
                if (employeeSignature != null)
                {
                    bookedTimeFlow.signature_employee_image = employeeSignature;
                    bookedTimeFlow.signature_employee_name = employeeName;
                    bookedTimeFlow.signature_employee = true;
                }

                if (customerSignature != null)
                {
                    bookedTimeFlow.signature_customer_image = customerSignature;
                    bookedTimeFlow.signature_customer_name = customerName;
                    bookedTimeFlow.signature_customer = true;
                }
                else
                {
                    // Without a customer signature the image is cleared, but the customer name and
                    // the signature_customer flag keep their earlier values.
                    bookedTimeFlow.signature_customer_image = default;
                }

                SetOsmSubmitted(bookedTimeFlow, tFlowOSM);
                bookedTimeFlow.work_done = workDone;
                bookedTimeFlow.customer_satisfaction = type;
                // Accepted is the state that TimeFlowReportHelper.IsTimeFlowCloseWithSiganture
                // checks to treat the time flow as signed.
                bookedTimeFlow.closed_state = ClosedStateType.Accepted;

                // Update Timeflow
                CommonSettings.DbRepository.SaveObj(bookedTimeFlow);

                // update only if available
                if (tFlowOSM != null && customerSignature != null)
                {
                    tFlowOSM.signature_customer = true;
                    tFlowOSM.signature_customer_image = customerSignature;

                    // Update OSM eventuell with SignatureImage
                    CommonSettings.DbRepository.SaveObj(tFlowOSM);
                }

                // appointment
                if (appointment != null)
                {
                    // Only an appointment passed in by the caller is marked completed; the other
                    // paths pass null.
                    appointment.completion_status = SchedulerCompletionStatusType.Completed;
                    CommonSettings.DbRepository.SaveObj(appointment);
                }

                bookedTimeFlow.signature_customer_date = DateTimeOffset.Now;
                ta.Commit();
            }

            UserHistoryManager.LogAction(UserHistoryAction.Book, bookedTimeFlow);
            // The returned task is not awaited, so location saving continues after this method
            // returns.
            GPS.GPSTracking.SaveLocationAsync(GpsEventType.TimeFlowSignature);

            return true;
        }

        /// <summary>
        /// Offers the work report only with the timeflow reports permission and the PDF report
        /// configuration enabled. Otherwise, or when the user answers No, the detail pages are
        /// hidden at once.
        /// </summary>
        private static async void CloseAllDetailPage(TELRIRIXContentPage page, time_flow timeFlowObj)
        {
            bool showDialog = false;

            if (PermissionManager.HasPermission(DeviceUserPermissions.App_tat_REPORTS_TIMEFLOW) && DeviceConfig.TimeFlowPrintPdfReport == TimeFlowPrintPdfReportConfigurationType.Enabled)
            {
                showDialog = await page.DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), "Wollen Sie den Arbeitsbericht jetzt erstellen?\nFür E-Mail-Versand bzw. Speichern.", TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));
            }

            if (showDialog)
            {
                // wir müssen hier den Stack aufbauen, da wir die Detailseiten ja schließen müssen.
                TimeFlowDocReportPage prevPage = new TimeFlowDocReportPage(timeFlowObj, isOldTimeFlow: false, saveToAnnexDoc: true);
                // The report page is pushed on top of the detail pages, and hiding them waits for
                // its OnClosePage callback so the report can be finished first.
                page.PushPage(prevPage);
                prevPage.OnClosePage = (() =>
                {
                    CommonSettings.MasterDetailPage.HideAllDetailPages();
                });
            }
            else
            {
                CommonSettings.MasterDetailPage.HideAllDetailPages();
            }
        }

    }
}

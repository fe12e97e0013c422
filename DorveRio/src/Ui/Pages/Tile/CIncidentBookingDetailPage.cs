/*
 * Shows one time_flow booking for a c_incident and lets the user edit it. The booking is split
 * into collapsible frames for text, time positions, articles, article sets, charges, OSM positions
 * and service object measures. The constructor picks which time_flow to show, wires each frame's
 * header button to an add or edit flow, then calls RenderToolbar and RenderPage. Each add or edit
 * flow opens a page or popup. Its callback usually calls SaveIfNew, writes inside a DbRepository
 * write transaction, and then redraws only the frame it touched. BookTimeFlow runs a chain of
 * checks before it opens a report or signature page. CorrectionTimeFlow turns a closed booking
 * back into an open one. When the page disappears, OnPageClose receives IsNewOrDeletedObject and
 * NewCIncident receives the incident the page ended with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Realms;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages.OsmPage;
using DorveRio.Ui.Utilities;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Pages.Tile
{
	public class CIncidentBookingDetailPage : TELRIRIXFooterContentPage
	{
		/// <summary>
		/// The booking shown by the page. It may be unmanaged (not yet stored) until SaveIfNew or a
		/// child page supplies a stored one, so several callbacks reassign it. Code that runs after
		/// one of those calls must read the field again rather than keep an earlier reference.
		/// </summary>
		time_flow m_BookedTimeFlow;
		c_incident m_CIncidentObject;
		scheduler_appointment m_Appointment;
		/// <summary>
		/// Base width for the fixed grid columns. It is 75 on tablets and desktops and is lowered
		/// to 60 on phones. Date, article and set number columns use twice this width, so 150 or
		/// 120.
		/// </summary>
		double m_GridColWidth = 75;

		/// <summary>
		/// Caches of the booking's stored children. The Render methods refill them, and the add
		/// handlers search them so a repeated article, set or charge raises an existing quantity
		/// instead of adding a new row. They only reflect the state at the last render.
		/// </summary>
		List<time_flow_article> m_BookedTimeFlowArticleList;
		List<time_flow_set> m_BookedTimeFlowSetList;
		List<time_flow_charge> m_BookedTimeFlowChargeList;

		/// <summary>
		/// Banner shown above the frames for a closed booking that has a signature failure reason.
		/// Tapping it offers to sign again.
		/// </summary>
		TELRIRIXHeaderStateInfo m_SignatureInfoStateFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowTextFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowPosFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowArticleFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowSetFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowChargeFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowOsmPosFrame;
		TELRIRIXHeaderControlFrame m_TimeFlowServiceObjectMeasureFrame;

		/// <summary>
		/// Invoked from OnDisappearing with the incident the page ended with. ShowAddTimeFlowPos
		/// can replace that incident with the one linked to a newly created booking.
		/// </summary>
		public Action<c_incident> NewCIncident;
		/// <summary>
		/// Invoked from OnDisappearing with IsNewOrDeletedObject. The caller can use it to tell
		/// whether a booking was created, reset or removed while the page was open.
		/// </summary>
		public Action<bool> OnPageClose;

		/// <summary>
		/// Fold state used by DoFrameCollappse. It is passed to every frame and then inverted, so
		/// each submenu tap flips all frames together.
		/// </summary>
		bool m_IsFrameClose;
		/// <summary>
		/// Set to true when this page creates, resets or deletes a booking, or when an OSM position
		/// is first stored for a new one. It is reported through OnPageClose.
		/// </summary>
		bool IsNewOrDeletedObject;
		/// <summary>
		/// Bottom area of the page. RenderPage fills it with the optional auto time tracking frame
		/// and the home footer.
		/// </summary>
		StackLayout m_FooterLayout;

		/// <summary>
		/// Both optional arguments may be null. Without a booking the page looks for an open stored
		/// one and otherwise prepares an unsaved booking. The appointment is only passed on to the
		/// report and signature pages.
		/// </summary>
		public CIncidentBookingDetailPage(c_incident cincidentObj, time_flow bookedTimeFlow = null, scheduler_appointment appointment = null)
		{
			m_CIncidentObject = cincidentObj;
			m_Appointment = appointment;

			m_BookedTimeFlowArticleList = new List<time_flow_article>();
			m_BookedTimeFlowSetList = new List<time_flow_set>();
			m_BookedTimeFlowChargeList = new List<time_flow_charge>();

			// Phones have less width, so the fixed grid columns shrink from 75 to 60 there.
			if (Device.Idiom == TargetIdiom.Phone)
			{
				m_GridColWidth = 60;
			}

			// Which booking is shown: a booking passed in always wins. Otherwise a stored open
			// booking of a managed incident is used. Otherwise a new, unsaved one is prepared.
			if (bookedTimeFlow != null)
			{
				m_BookedTimeFlow = bookedTimeFlow;
			}
			else
			{
				time_flow savedTimeFlow = null;
				// The repository lookup only runs for a managed incident. An incident that is not
				// yet saved always gets a fresh unsaved booking.
				if (m_CIncidentObject.IsManaged)
				{
					savedTimeFlow = TimeFlowRepository.GetOpenTimeFlow(m_CIncidentObject);
				}

				if (savedTimeFlow != null)
				{
					m_BookedTimeFlow = savedTimeFlow;
				}
				else
				{
					// This booking exists only in memory, in the open state, with the incident's
					// company, number and link copied over. Nothing is stored until SaveIfNew or a
					// child page creates the real record.
					m_BookedTimeFlow = new time_flow()
					{
						company_id = m_CIncidentObject.company_id,
						c_incident_id = m_CIncidentObject,
						number = m_CIncidentObject.number,
						closed_state = ClosedStateType.offen
					};
				}
			}

			m_TimeFlowTextFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AM_Text));
			m_TimeFlowTextFrame.SetShowHideButton();

			m_TimeFlowPosFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AM_Position));
			m_TimeFlowPosFrame.SetShowHideButton();

			m_TimeFlowArticleFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AM_Artikel));
			m_TimeFlowArticleFrame.SetShowHideButton();

			m_TimeFlowSetFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AM_ArtikelSet));
			m_TimeFlowSetFrame.SetShowHideButton();

			m_TimeFlowChargeFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AM_Purchase));
			m_TimeFlowChargeFrame.SetShowHideButton();

			m_TimeFlowOsmPosFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.AM_OSMPosition));
			m_TimeFlowOsmPosFrame.SetShowHideButton();

			m_TimeFlowServiceObjectMeasureFrame = new TELRIRIXHeaderControlFrame("Wartung/Messwerte");
			m_TimeFlowServiceObjectMeasureFrame.SetShowHideButton();

			// EndAndExpand keeps the footer at the bottom of the page content.
			m_FooterLayout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				VerticalOptions = LayoutOptions.EndAndExpand
			};

			var translatedEdit = TranslationManager.GetTranslation(TranslationType.GENERAL_Edit);
			var translatedAdd = TranslationManager.GetTranslation(TranslationType.GENERAL_Add);

			// Each frame gets one header image. The text and measure frames use an edit icon that
			// opens their editor, and all other frames use an add icon that opens the matching add
			// flow.
			m_TimeFlowTextFrame.AddHeaderImage("control_edit_color.png", translatedEdit).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowAddTimeFlowText();
				})
			});

			m_TimeFlowPosFrame.AddHeaderImage("control_add.png", translatedAdd).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowAddTimeFlowPos();
				})
			});

			m_TimeFlowArticleFrame.AddHeaderImage("control_add.png", translatedAdd).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowSelectArticleKind();
				})
			});

			m_TimeFlowSetFrame.AddHeaderImage("control_add.png", translatedAdd).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowAddArticleSet();
				})
			});

			m_TimeFlowChargeFrame.AddHeaderImage("control_add.png", translatedAdd).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowAddArticleCharge();
				})
			});

			m_TimeFlowOsmPosFrame.AddHeaderImage("control_add.png", translatedAdd).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowAddOsmPos();
				})
			});

			m_TimeFlowServiceObjectMeasureFrame.AddHeaderImage("control_edit_color.png", TranslationManager.GetTranslation(TranslationType.GENERAL_Edit)).GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowAddServiceObjectMeasure();
				})
			});

			// An open booking gets the "new" title and a scan button in the article frame. A
			// closed booking gets the "view" title and has every frame's add button hidden, so
			// only existing rows can be viewed.
			if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
			{
				RenderTitle(TranslationManager.GetTranslation(TranslationType.AM_TIMEFLOW_New_TimeFlow) + " A/M - " + $"{m_BookedTimeFlow.number} / {m_CIncidentObject.name}");
				InsertScanButtton();
			}
			else
			{
				RenderTitle(TranslationManager.GetTranslation(TranslationType.AM_TIMEFLOW_View_TimeFlow) + " A/M - " + $"{m_BookedTimeFlow.number} / {m_CIncidentObject.name}");
				m_TimeFlowTextFrame.ShowHideAddButton(false);
				m_TimeFlowPosFrame.ShowHideAddButton(false);
				m_TimeFlowArticleFrame.ShowHideAddButton(false);
				m_TimeFlowSetFrame.ShowHideAddButton(false);
				m_TimeFlowChargeFrame.ShowHideAddButton(false);
				m_TimeFlowOsmPosFrame.ShowHideAddButton(false);
				m_TimeFlowServiceObjectMeasureFrame.ShowHideAddButton(false);
			}

			// The null-conditional leaves the reason part empty when the booking has no failure
			// reason. The banner starts hidden, and RenderPage only shows it for a closed booking
			// that has a reason.
			m_SignatureInfoStateFrame = new TELRIRIXHeaderStateInfo(TranslationManager.GetTranslation(TranslationType.GUI_SignTimeFlow_ClickFailureReason) + "\n" + m_BookedTimeFlow.signature_failure_reason_id?.description)
			{
				IsVisible = false
			};
			m_SignatureInfoStateFrame.DoInformationFrameClicked = () =>
			{
				OnSignatureTextTapped();
			};

			// RenderToolbar runs first because it makes m_SubMenu visible and adds its entry, and
			// RenderPage then places m_SubMenu at the top of the content.
			RenderToolbar();
			RenderPage();
		}

		/// <summary>
		/// Fills the frames and assembles the page layout. For an unsaved incident the list frames
		/// stay empty. Each Render method also returns early on its own while the booking itself is
		/// unsaved.
		/// </summary>
		public override void RenderPage()
		{
			if (m_CIncidentObject.IsManaged)
			{
				RenderTimeFlowText();
				RenderTimeFlowPos();
				RenderTimeFlowArticle();
				RenderTimeFlowSet();
				RenderTimeFlowCharge();
				RenderTimeFlowOsmPos();
				RenderTimeFlowServiceObjectMeasure();

				// Measures belong to a service object, so the frame is hidden when the incident
				// has none.
				if (m_CIncidentObject.service_object_id == null)
				{
					m_TimeFlowServiceObjectMeasureFrame.IsVisible = false;
				}

				// The failure reason banner is only relevant once the booking is closed and a
				// reason was recorded.
				if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen && m_BookedTimeFlow.signature_failure_reason_id != null)
				{
					m_SignatureInfoStateFrame.IsVisible = true;
				}

				// OSM positions are only offered at the IsProfiOrEnterprise feature tier.
				m_TimeFlowOsmPosFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();
			}
			else
			{
				// An unsaved incident has no stored OSM or measure data to show, so both frames
				// are hidden.
				m_TimeFlowOsmPosFrame.IsVisible = false;
				m_TimeFlowServiceObjectMeasureFrame.IsVisible = false;
			}

			// Article sets depend on the feature tier whether or not the incident is saved.
			m_TimeFlowSetFrame.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();
			m_ContentFrame.Content = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Children = {
					m_SignatureInfoStateFrame,
					m_TimeFlowTextFrame,
					m_TimeFlowPosFrame,
					m_TimeFlowArticleFrame,
					m_TimeFlowSetFrame,
					m_TimeFlowChargeFrame,
					m_TimeFlowOsmPosFrame,
					m_TimeFlowServiceObjectMeasureFrame
				}
			};

			// The auto time tracking frame is added to the footer only while it is showing and its
			// tracking object reports running. A null tracking object counts as not running.
			if (CommonSettings.AutoTimeFrame.IsShowing && CommonSettings.AutoTimeFrame.TimeTrackingObj?.IsRunning == true)
			{
				m_FooterLayout.Children.Add(CommonSettings.AutoTimeFrame);
			}
			m_FooterLayout.Children.Add(PageFooter.GetHomePageFooter());

			Content = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Children =
				{
					m_SubMenu,
					new ScrollView(){ Content = m_ContentFrame},
					m_FooterLayout
				}
			};
		}

		/// <summary>
		/// Adds toolbar items according to the booking's id, closed state and the user's
		/// permissions. It only adds items, so CorrectionTimeFlow clears ToolbarItems and the
		/// submenu before calling it again.
		/// </summary>
		public override void RenderToolbar()
		{
			m_SubMenu.IsVisible = true;
			// The satisfaction entry is offered only while the booking id is 0 and the employee
			// satisfaction feature is enabled. EmployeeSatisfaction itself ignores taps while the
			// booking is unsaved.
			if (m_BookedTimeFlow.id == 0 && CommonSettings.FeatureManagerInstance.HasFeature(Calnotor.ERP.Shared.MobileFeatures.MOBILEMASK_EMPLOYEE_SATISFACTION))
			{
				ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AM_EmployeeSatisfaction), "control_satisfaction.png", EmployeeSatisfaction, ToolbarItemOrder.Primary, 1));
			}

			if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
			{
				// Delete is offered only for a stored booking, because an unsaved one has nothing
				// to remove.
				if (m_BookedTimeFlow.IsManaged)
				{
					m_DeleteToolBarItem.Clicked += OnDeleteButtonClicked;
					ToolbarItems.Add(m_DeleteToolBarItem);
				}

				// For an open booking, "Finalize" starts the booking flow in BookTimeFlow.
				ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AM_Finalize), "control_book.png", BookTimeFlow, ToolbarItemOrder.Primary, 2));
			}
			else
			{
				// For a closed booking, the same BookTimeFlow handler reopens the report or the
				// signature view. Only the icon reflects which of the two the permission leads to.
				if (PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.AM_CustomerSignaturePreferred))
				{
					ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AM_Finalize), "control_report.png", BookTimeFlow, ToolbarItemOrder.Primary, 1));
				}
				else
				{
					ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AM_Finalize), "control_signature.png", BookTimeFlow, ToolbarItemOrder.Primary, 1));
				}

				// The correction entry, which can reopen a closed booking, appears only for a
				// booking whose id is not positive.
				if (m_BookedTimeFlow.id <= 0)
				{
					ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.GENERAL_Edit), "control_correct.png", CorrectionTimeFlow, ToolbarItemOrder.Primary, 1));
				}
			}

			m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.AM_FoldOutView), DoFrameCollappse, false);
		}

		/// <summary>
		/// Makes sure both the incident and the booking are stored before children are written. The
		/// incident is saved first so the booking links to, and is created from, a stored incident.
		/// </summary>
		void SaveIfNew()
		{
			if (!m_CIncidentObject.IsManaged)
			{
				RepositoryItem.CIncident.SaveObject(m_CIncidentObject);
				m_BookedTimeFlow.c_incident_id = m_CIncidentObject;
			}
			if (!m_BookedTimeFlow.IsManaged)
			{
				IsNewOrDeletedObject = true;
				// The field now holds the instance returned by CreateTimeFlow, and callers keep
				// using m_BookedTimeFlow after this call. This also marks the page as having
				// created a booking.
				m_BookedTimeFlow = TimeFlowRepository.CreateTimeFlow(m_CIncidentObject);
			}
		}

		/// <summary>
		/// All frames get the same flag before it is inverted. The first tap passes false and
		/// leaves the flag true, the next tap passes true and leaves it false.
		/// </summary>
		void DoFrameCollappse()
		{
			m_TimeFlowTextFrame.ShowHideContent(m_IsFrameClose);
			m_TimeFlowPosFrame.ShowHideContent(m_IsFrameClose);
			m_TimeFlowArticleFrame.ShowHideContent(m_IsFrameClose);
			m_TimeFlowSetFrame.ShowHideContent(m_IsFrameClose);
			m_TimeFlowChargeFrame.ShowHideContent(m_IsFrameClose);
			m_TimeFlowOsmPosFrame.ShowHideContent(m_IsFrameClose);
			m_TimeFlowServiceObjectMeasureFrame.ShowHideContent(m_IsFrameClose);
			m_IsFrameClose = !m_IsFrameClose;
		}

		/// <summary>
		/// Asks for an employee satisfaction value and stores it on the booking.
		/// </summary>
		void EmployeeSatisfaction()
		{
			// An unsaved booking cannot be updated in the database, so the tap is ignored.
			if (!m_BookedTimeFlow.IsManaged)
			{
				return;
			}

			var customerSatisfactionDialog = new CustomerSatisfactionDialog(false, TranslationManager.GetTranslation(TranslationType.AM_EmployeeSatisfaction));
			Navigation.PushPopupAsync(customerSatisfactionDialog, true);

			customerSatisfactionDialog.DoGetCustomerSatisfaction = (satisfactionType) =>
			{
				// A null result means no value was chosen, so nothing is written.
				if (satisfactionType != null)
				{
					using (var transaction = CommonSettings.DbRepository.BeginWrite())
					{
						m_BookedTimeFlow.employee_satisfaction = satisfactionType;
						CommonSettings.DbRepository.SaveObj(m_BookedTimeFlow);
						transaction.Commit();
					}
				}
			};
		}

		/// <summary>
		/// Places the scan button in the article frame. It is used for open bookings and again
		/// after a correction reopens one.
		/// </summary>
		void InsertScanButtton()
		{
			ScanLayout.AddScanButtonLayout(m_TimeFlowArticleFrame, OnScanButtonTapped);
		}

		/// <summary>
		/// Runs the finalize flow in a fixed order, and any failed check stops it. The order is:
		/// booking has content, auto time tracking is not running, article ident numbers are
		/// complete, no duplicate OSM positions. Then the start date is adjusted and the report or
		/// signature page opens.
		/// </summary>
		async void BookTimeFlow()
		{
			// Only time positions, articles and sets count as content; charges and OSM positions
			// do not. With 0 positions, 0 articles and 2 sets the sum is 2 and booking continues,
			// while a sum of 0 shows the "empty" message.
			if (m_TimeFlowPosFrame.GetItemCount() + m_TimeFlowArticleFrame.GetItemCount() + m_TimeFlowSetFrame.GetItemCount() <= 0)
			{
				await DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Info), TranslationManager.GetTranslation(TranslationType.AM_TIMEFLOW_IsEmptyMsg), TranslationManager.GetTranslation(TranslationType.GENERAL_OK));
				return;
			}

			// Only an open booking is blocked while automatic time tracking runs. A closed booking
			// can still reach its report or signature view.
			if (m_BookedTimeFlow.closed_state == ClosedStateType.offen &&
			    CommonSettings.AutoTimeFrame != null &&
			    CommonSettings.AutoTimeFrame.TimeTrackingObj != null &&
			    CommonSettings.AutoTimeFrame.TimeTrackingObj.IsRunning)
			{
				await DisplayAlert(
					TranslationManager.GetTranslation(TranslationType.GENERAL_Warning),
					"Die Automatische Zeiterfassung ist gestartet. Der A/M kann nicht abgeschlossen werden.\n" +
					"Die Automatische Zeiterfassung muss zuerst beenden werden.", 
					TranslationManager.GetTranslation(TranslationType.GENERAL_OK));
				return;
			}

			//Check Article ident
			bool hasOkStatus = await TimeFlowArticleInfo.CheckAndSetArticleIdendNumber(this, m_BookedTimeFlow);
			// A false result from the ident check ends the flow. That helper is given the page and
			// the booking.
			if (!hasOkStatus)
			{
				return;
			}

			// The duplicate check runs only when the OSM frame lists positions and the booking has
			// an OSM record. The first duplicate found is named by its position number.
			if (m_TimeFlowOsmPosFrame.GetItemCount() > 0)
			{
				osm currentOsm = OsmRepository.FindTimeFlowOsm(m_BookedTimeFlow);

				if (currentOsm != null)
				{
					osm_pos sameOsmPos = OsmPage.OsmPosRecord.GetDoubleOsmPos(currentOsm);

					if (sameOsmPos != null)
					{
						await DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Warning), "Doppelte Erfassung gefunden. Position: " + sameOsmPos.boq_pos_id.pos_number, TranslationManager.GetTranslation(TranslationType.GENERAL_OK));
						return;
					}
				}

			}

			// If the earliest time position has a work_date before the booking's start_date,
			// start_date is moved back to that work_date, so the booking's start is never later
			// than its first recorded work.
			var timeFlowPosFirst = TimeFlowPosRepository.GetFirstTimeFlowPos(m_BookedTimeFlow);
			if (timeFlowPosFirst != null && timeFlowPosFirst.work_date < m_BookedTimeFlow.start_date)
			{
				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					m_BookedTimeFlow.start_date = timeFlowPosFirst.work_date;
					CommonSettings.DbRepository.SaveObj(m_BookedTimeFlow);
					transaction.Commit();
				}
			}

			// With the customer-signature-preferred permission, the flow goes to report pages.
			// Without it, the flow goes to signature pages.
			if (PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.AM_CustomerSignaturePreferred))
			{
				// The loading indicator stays up until the report page has been pushed.
				using (UserDialogs.LoadingWait())
				{
					// For a closed record this only shows the report again. When the setting is
					// Enabled, it offers a PDF only if no file with this name exists yet.
					if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen)
					{
						var pdfReport = false;
						// The file name is built the same way in CorrectionTimeFlow, which deletes
						// that annex when a booking is reopened.
						var fileName = Utils.GetValidFileName("Montagenachweis-" + m_BookedTimeFlow.number + ".pdf");
						if (DeviceConfig.TimeFlowPrintPdfReport == TimeFlowPrintPdfReportConfigurationType.Enabled && !(DependencyService.Get<INativeFunctions>().FileExists(fileName)))
						{
							pdfReport = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Info), "Wollen Sie nachträglich einen Arbeitsbericht als PDF erstellen?", TranslationManager.GetTranslation(TranslationType.GENERAL_Yes), TranslationManager.GetTranslation(TranslationType.GENERAL_No));
						}

						PushPage(new TimeFlowDocReportPage(m_BookedTimeFlow, true, pdfReport));
					}
					else
					{
						// An open booking goes to the HTML report page, which also receives the
						// appointment.
						PushPage(new HtmlReportPage(m_BookedTimeFlow, m_Appointment));
					}
				}
			}
			else
			{
				if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen)
				{
					// A closed booking only displays the stored employee and customer signatures
					// and any failure reason.
					PushPage(new DorveRio.Ui.Utilities.ShowSignaturePage(m_BookedTimeFlow.signature_employee_image, m_BookedTimeFlow.signature_customer_image, m_BookedTimeFlow.signature_failure_reason_id?.description));
				}
				else
				{
					// An open booking starts the signing flow with this page, the booking and the
					// appointment.
					SignaturePage.BookSignTimeFlow(this, m_BookedTimeFlow, m_Appointment);
				}
			}
		}

		/// <summary>
		/// Reopens a closed booking after the user types a confirmation word. It clears the
		/// booking's signatures, completion flags and satisfaction, and rebuilds the page in its
		/// open form.
		/// </summary>
		async void CorrectionTimeFlow()
		{
			TextInputDialog dialog = new TextInputDialog(string.Empty, Keyboard.Text, false);
			dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.AM_INFO_ResetBooking));
			await Navigation.PushPopupAsync(dialog);

			dialog.DoGetText = (text) =>
			{
				// The input is lower-cased and trimmed before comparing, so "  LÖSCHEN " matches.
				// Any other text, or no text, leaves the booking unchanged.
				if (!String.IsNullOrEmpty(text) && text.ToLower().Trim() == "löschen")
				{
					// The OSM record is looked up before the write transaction so its signature
					// flag can be cleared in the same commit as the booking.
					osm currentOsm = OsmRepository.FindTimeFlowOsm(m_BookedTimeFlow);

					using (var transaction = CommonSettings.DbRepository.BeginWrite())
					{
						m_BookedTimeFlow.closed_state = ClosedStateType.offen;
						m_BookedTimeFlow.signature_customer = false;
						m_BookedTimeFlow.signature_employee = false;
						m_BookedTimeFlow.osm_submitted = false;
						m_BookedTimeFlow.work_done = false;
						m_BookedTimeFlow.signature_failure_reason_id = null;
						m_BookedTimeFlow.signature_customer_image = null;
						m_BookedTimeFlow.signature_customer_date = null;
						m_BookedTimeFlow.signature_employee_image = null;
						m_BookedTimeFlow.customer_satisfaction = null;
						CommonSettings.DbRepository.SaveObj(m_BookedTimeFlow);

						if (currentOsm != null)
						{
							currentOsm.signature_customer = false;
							CommonSettings.DbRepository.SaveObj(currentOsm);
						}
						transaction.Commit();
					}
					// The reset is logged as a GPS event of type DeleteTimeFlowSignature.
					GPS.GPSTracking.SaveLocationAsync(GpsEventType.DeleteTimeFlowSignature);

					// The toolbar and submenu are cleared because RenderToolbar only adds items
					// and would otherwise duplicate them.
					ToolbarItems.Clear();
					m_SubMenu.ClearMenu();

					// Reported through OnPageClose so the caller can tell the booking was reset.
					IsNewOrDeletedObject = true;
					m_SignatureInfoStateFrame.IsVisible = false;

					m_TimeFlowTextFrame.ShowHideAddButton(true);
					m_TimeFlowPosFrame.ShowHideAddButton(true);
					m_TimeFlowArticleFrame.ShowHideAddButton(true);
					m_TimeFlowSetFrame.ShowHideAddButton(true);
					m_TimeFlowChargeFrame.ShowHideAddButton(true);
					m_TimeFlowOsmPosFrame.ShowHideAddButton(true);
					m_TimeFlowServiceObjectMeasureFrame.ShowHideAddButton(true);

					InsertScanButtton();

					// Removes the PDF annex created for the closed booking, using the same name as
					// BookTimeFlow.
					FileRefHelper.DeleteAnnexData(m_BookedTimeFlow.c_incident_id, Utils.GetValidFileName("Montagenachweis-" + m_BookedTimeFlow.number + ".pdf"));

					// The title, toolbar and frames are rebuilt in the same way as for an open
					// booking in the constructor.
					RenderTitle(TranslationManager.GetTranslation(TranslationType.AM_TIMEFLOW_New_TimeFlow) + " A/M - " + $"{m_BookedTimeFlow.number} / {m_CIncidentObject.name}");
					RenderToolbar();

					RenderTimeFlowText();
					RenderTimeFlowPos();
					RenderTimeFlowArticle();
					RenderTimeFlowSet();
					RenderTimeFlowCharge();
					RenderTimeFlowOsmPos();
				}
			};
		}

		/// <summary>
		/// Opens the text editor for the booking. The edited text is stored in
		/// work_description_rich_text_id.
		/// </summary>
		void ShowAddTimeFlowText()
		{
			EditorPage<time_flow> editorPage = new EditorPage<time_flow>(m_CIncidentObject, m_BookedTimeFlow);
			editorPage.SetTitleText(TranslationManager.GetTranslation(TranslationType.AM_Text));
			PushPage(editorPage);

			editorPage.DoGetUpdateStatus = (text) =>
			{
				// SaveIfNew runs before the write, so the text lands on the stored booking, which
				// may be a new instance.
				SaveIfNew();

				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					m_BookedTimeFlow.work_description_rich_text_id = text;
					CommonSettings.DbRepository.SaveObj(m_BookedTimeFlow);
					transaction.Commit();
				}
				RenderTimeFlowText();
			};
		}

		/// <summary>
		/// Text can only be edited while the booking is open.
		/// </summary>
		void OnTimeFlowTextTapped(object sender, EventArgs e)
		{
			if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
			{
				ShowAddTimeFlowText();
			}
		}

		/// <summary>
		/// Unlike the list renderers, this has no managed check, so the text of an unsaved booking
		/// is shown too. Empty text leaves the frame cleared.
		/// </summary>
		void RenderTimeFlowText()
		{
			m_TimeFlowTextFrame.ClearContent();
			if (!String.IsNullOrEmpty(m_BookedTimeFlow.work_description_rich_text_id))
			{
				// The last argument marks the line as editable only for an open booking.
				var textStack = m_TimeFlowTextFrame.AddLine(String.Empty, m_BookedTimeFlow.work_description_rich_text_id,
												 m_BookedTimeFlow.closed_state == ClosedStateType.offen);
				textStack.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						OnTimeFlowTextTapped(textStack, null);
					})
				});
				m_TimeFlowTextFrame.ShowFrameContent();
			}
		}

		/// <summary>
		/// Opens the time position page for a new position on this booking.
		/// </summary>
		void ShowAddTimeFlowPos()
		{
			TimeFlowIncidentPage timeflow = new TimeFlowIncidentPage(m_BookedTimeFlow, null, m_CIncidentObject);
			PushPage(timeflow);
			timeflow.DoGetUpdateStatus = () =>
			{
				// The position page can store the booking itself. In that case the page adopts the
				// page's booking and its incident, so later writes go to the stored record.
				if (!m_BookedTimeFlow.IsManaged)
				{
					IsNewOrDeletedObject = true;
					m_BookedTimeFlow = timeflow.GetTimeFlowObject();
					m_CIncidentObject = m_BookedTimeFlow.c_incident_id;
				}

				// SaveIfNew covers anything the position page left unsaved, and does nothing when
				// both objects are already stored.
				SaveIfNew();

				RenderTimeFlowPos();
			};
		}

		/// <summary>
		/// Reads the position from the tapped layout's BindingContext and opens it for editing. It
		/// redraws the position frame when the editor reports a change.
		/// </summary>
		void OnTimeFlowPosTapped(object sender, EventArgs e)
		{
			StackLayout stacklayout = (StackLayout)sender;
			if (stacklayout != null)
			{
				var item = (time_flow_pos)stacklayout.BindingContext;

				if (item != null)
				{
					TimeFlowIncidentPage timeflow = new TimeFlowIncidentPage(m_BookedTimeFlow, item, null);
					PushPage(timeflow);
					timeflow.DoGetUpdateStatus = () =>
					{
						RenderTimeFlowPos();
					};
				}
			}
		}

		/// <summary>
		/// Redraws the position grid sorted by work date, then employee. Nothing is drawn for an
		/// unsaved booking or when there are no positions.
		/// </summary>
		void RenderTimeFlowPos()
		{
			if (!m_BookedTimeFlow.IsManaged)
			{
				return;
			}

			m_TimeFlowPosFrame.ClearContent();
			var timeFlowPos = TimeFlowPosRepository.GetTimeFlowPos(m_BookedTimeFlow).OrderBy(t => t.work_date).ThenBy(t => t.employee_id);
			if (timeFlowPos.Any())
			{
				TELRIRIXGrid grid = new TELRIRIXGrid();
				grid.AddRow(60);
				// Columns: date (double width), from, to, employee and time type filling the rest.
				// A fifth narrow column for the edit icon is added only while the booking is open.
				grid.AddHeaderColValue(0, TranslationManager.GetTranslation(TranslationType.GENERAL_Date), m_GridColWidth * 2, GridUnitType.Absolute);
				grid.AddHeaderColValue(1, TranslationManager.GetTranslation(TranslationType.GENERAL_From), m_GridColWidth);
				grid.AddHeaderColValue(2, TranslationManager.GetTranslation(TranslationType.GENERAL_TO), m_GridColWidth);
				grid.AddHeaderColValue(3, TranslationManager.GetTranslation(TranslationType.GENERAL_Employee) + "/" + TranslationManager.GetTranslation(TranslationType.GUI_TimeType), 2, GridUnitType.Star);

				if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
				{
					grid.AddHeaderColValue(4, "", Fontsheet.DefaultImgWidth + 2, GridUnitType.Absolute);
				}

				foreach (var item in timeFlowPos)
				{
					// Only positions whose time_flow_id equals this booking are drawn.
					if (item.time_flow_id.Equals(m_BookedTimeFlow))
					{
						grid.AddRow(60);
						// The date label carries the position as BindingContext, so every tap
						// handler in the row passes this label to TapGridRowLabel.
						var date_format_label = grid.AddRowColValue(0, item.work_date.ToDateFormat(), "control_articletime.png", TextAlignment.Center);
						date_format_label.BindingContext = item;
						// Start and end times are stored as seconds and shown through
						// Utils.FormatSeconds. A missing time gives an empty cell, and a missing
						// duration is shown as 0.
						var work_from_label = grid.AddRowColValue(1, item.work_start_time != null ? Utils.FormatSeconds((int)item.work_start_time) : "", "", TextAlignment.Center);
						var work_to_label = grid.AddRowColValue(2, item.work_end_time != null ? Utils.FormatSeconds((int)item.work_end_time) : "", "", TextAlignment.Center);
						var durationText = TranslationManager.GetTranslation(TranslationType.AM_Duration) + ": " + Utils.FormatSeconds(item.duration.GetValueOrDefault());
						var employee_timetype = item.employee_id.address_id.forename + " " + item.employee_id.address_id.name + " (" + durationText + ")\n" + item.time_type_id?.name;
						var employee_timetype_label = grid.AddRowColValue(3, employee_timetype, "", TextAlignment.Start);

						date_format_label.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								TapGridRowLabel(date_format_label, null);
							})
						});

						work_from_label.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								TapGridRowLabel(date_format_label, null);
							})
						});

						work_to_label.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								TapGridRowLabel(date_format_label, null);
							})
						});

						employee_timetype_label.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								TapGridRowLabel(date_format_label, null);
							})
						});

						if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
						{
							var edit_img = grid.AddImageRowColValue(4, "control_edit_color.png");

							edit_img.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									TapGridRowLabel(date_format_label, null);
								})
							});
						}
					}
				}

				// The second argument is the row definition count minus one, which leaves out the
				// header row added first. For three positions that gives 4 - 1 = 3.
				m_TimeFlowPosFrame.AddView(grid, grid.RowDefinitions.Count - 1);
				m_TimeFlowPosFrame.ShowFrameContent();
			}
		}

		/// <summary>
		/// Shared tap handler for a position row. It expects a TELRIRIXLabel whose BindingContext
		/// is a time_flow_pos, opens that position for editing and redraws the frame when the
		/// editor reports a change.
		/// </summary>
		void TapGridRowLabel(object sender, EventArgs args)
		{
			TELRIRIXLabel label = (TELRIRIXLabel)sender;
			if (label != null)
			{
				var item = (time_flow_pos)label.BindingContext;
				if (item != null)
				{
					TimeFlowIncidentPage timeflow = new TimeFlowIncidentPage(m_BookedTimeFlow, item, null);
					PushPage(timeflow);
					timeflow.DoGetUpdateStatus = () =>
					{
						RenderTimeFlowPos();
					};
				}
			}
		}

		/// <summary>
		/// Lists the article sources in a popup and dispatches the choice. The value next to each
		/// label is a record count for that source, or -1 where no count is shown.
		/// </summary>
		void ShowSelectArticleKind()
		{
			Dictionary<string, int> itemList = new Dictionary<string, int>()
			{
				{ "Artikelstammdaten", -1 },
				{ "Lagerartikel", -1 }
			};

			// Booked articles and bill-of-quantities articles are offered only for a stored
			// incident at the IsProfiOrEnterprise tier. Mobile stock removal also needs the
			// MOB_DO_ART_BOOKEX permission. Their values are the number of records each source
			// returns for this incident.
			if (m_CIncidentObject.IsManaged && CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
			{
				itemList.Add("Gebuchte Artikel", RepositoryItem.ArticleAccountTransfer.Search(new SearchContext<article_account_transfer>()
				{
					AdditionalObj = m_CIncidentObject
				}).Count());

				itemList.Add("LV-Artikel", RepositoryItem.BoqPosArticle.Search(new SearchContext<boq_pos>()
				{
					AdditionalObj = m_CIncidentObject,
					Filters = new BoqPosArticleRepository.BoqPosArticleFilterContext()
					{
						WithSubPos = true
					}
				}).Count());

				if (PermissionManager.HasPermission(DeviceUserPermissions.MOB_DO_ART_BOOKEX))
				{
					itemList.Add("Mobil Lagerantnahme", RepositoryItem.ArticleBookingPos.Search(new SearchContext<article_booking_pos>()
					{
						AdditionalObj = m_CIncidentObject
					}).Count());
				}
			}

			itemList.Add("Indiv. Artikelposition", -1);
			itemList.Add("Artikel scannen", -1);

			var descriptionText = TranslationManager.GetTranslation(TranslationType.GENERAL_Description) + ": Artikel Quelle";
			var articleSelectionDialog = new StringListDialog(itemList, false, descriptionText);
			Navigation.PushPopupAsync(articleSelectionDialog, true);

			articleSelectionDialog.SelectedText = (txt) =>
			{
				// The switch matches the same literal labels used as dictionary keys. Renaming a
				// label in one place without the other makes that choice do nothing.
				switch (txt)
				{
					case "Artikelstammdaten":
						ShowAddArticle();
						break;
					case "Lagerartikel":
						ShowAddStockPosArticle();
						break;
					case "Gebuchte Artikel":
						ShowAddBookedArticle();
						break;
					case "LV-Artikel":
						ShowAddPositionArticle();
						break;
					case "Mobil Lagerantnahme":
						ShowAddStockBookedArticle();
						break;
					case "Indiv. Artikelposition":
						ShowAddFreeArticle();
						break;
					case "Artikel scannen":
						OnScanButtonTapped();
						break;
				}
			};
		}

		/// <summary>
		/// Finds the cached article row for the given article. Rows without an article (free text
		/// rows) never match, and the result is null when the article is not cached.
		/// </summary>
		time_flow_article GetTimeFlowArticleFromList(article articleItem)
		{
			return m_BookedTimeFlowArticleList.Find(x => x.article_id != null && x.article_id.Equals(articleItem));
		}

		/// <summary>
		/// Lets the user pick articles from the master data. The search is filtered to favourites
		/// of the incident's company and the customer's address.
		/// </summary>
		void ShowAddArticle()
		{
			var select_page = new SelectListPage<article>(
				TranslationManager.GetTranslation(TranslationType.AM_Artikel),
				RepositoryItem.Article,
				ArticleTemplate.GetMultiSelectableArticleTemplate,
				true, true, true,
				new SearchContext<article>
				{
					AdditionalObj = m_CIncidentObject.company_id,
					Filters = new ArticleFilterContext()
					{
						IsFavourite = true,
						IncidentAddressObject = m_CIncidentObject.customer_id?.address_id
					}
				});

			PushPage(select_page);

			select_page.PageClose = () =>
			{
				// SaveIfNew also runs when nothing was selected, so closing the page can still
				// store the incident and create the booking.
				SaveIfNew();
				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					foreach (var item in select_page.SelectedObjects)
					{
						// A row already in the cache has its quantity increased instead of being
						// added again. With 2 booked and 3 selected it becomes 5. The change
						// happens inside the transaction because the row is a stored object.
						var time_flow_item = GetTimeFlowArticleFromList(item.Item);
						if (time_flow_item != null)
						{
							time_flow_item.quantity += item.Quantity;
							continue;
						}

						CommonSettings.DbRepository.SaveObj(new time_flow_article
						{
							article_id = item.Item,
							quantity = item.Quantity,
							time_flow_id = m_BookedTimeFlow,
							company_id = m_CIncidentObject.company_id
						});
					}

					transaction.Commit();
				}

				RenderTimeFlowArticle();
			};
		}

		/// <summary>
		/// Adds articles from the incident's booked article transfers. Every selection becomes a
		/// new row and is never merged.
		/// </summary>
		void ShowAddBookedArticle()
		{
			var select_page = new SelectListPage<article_account_transfer>(
				TranslationManager.GetTranslation(TranslationType.AM_Article) + "/" + TranslationManager.GetTranslation(TranslationType.AM_Account),
				RepositoryItem.ArticleAccountTransfer,
				ArticleAccountTransferTemplate.GetMultiSelectableArticleTemplate,
				true, true, true,
				m_CIncidentObject);

			PushPage(select_page);

			select_page.PageClose = () =>
			{
				SaveIfNew();

				// An empty selection skips the transaction, but the booking may already have been
				// created by SaveIfNew and the frame is redrawn.
				if (select_page.SelectedObjects.Count > 0)
				{
					using (var transaction = CommonSettings.DbRepository.BeginWrite())
					{
						foreach (var item in select_page.SelectedObjects)
						{
							// src_pos_ref_id keeps the source transfer. OnTimeFlowArticleTapped
							// uses it to hide the stock choice for such rows.
							CommonSettings.DbRepository.SaveObj(new time_flow_article()
							{
								article_id = item.Item.article_id,
								quantity = item.Quantity,
								time_flow_id = m_BookedTimeFlow,
								company_id = m_CIncidentObject.company_id,
								src_pos_ref_id = item.Item
							});
						}
						transaction.Commit();
					}
				}

				RenderTimeFlowArticle();
			};
		}

		/// <summary>
		/// Adds articles from mobile stock removals. Each selection becomes a new row flagged
		/// is_stock_taking, and the quantity dialog then hides the stock choice for those rows.
		/// </summary>
		void ShowAddStockBookedArticle()
		{
			var select_page = new SelectListPage<article_booking_pos>(
				TranslationManager.GetTranslation(TranslationType.AM_Article) + "/" + TranslationManager.GetTranslation(TranslationType.AM_Stockman),
				RepositoryItem.ArticleBookingPos,
				ArticleBookingPosTemplate.GetMultiSelectableArticleTemplate,
				true, true, true,
				m_CIncidentObject);

			PushPage(select_page);

			select_page.PageClose = () =>
			{
				SaveIfNew();

				if (select_page.SelectedObjects.Count > 0)
				{
					using (var transaction = CommonSettings.DbRepository.BeginWrite())
					{
						foreach (var item in select_page.SelectedObjects)
						{
							CommonSettings.DbRepository.SaveObj(new time_flow_article()
							{
								article_id = item.Item.article_id,
								quantity = item.Quantity,
								time_flow_id = m_BookedTimeFlow,
								company_id = m_CIncidentObject.company_id,
								is_stock_taking = true
							});
						}
						transaction.Commit();
					}
				}

				RenderTimeFlowArticle();
			};
		}

		/// <summary>
		/// Adds articles from the incident's bill of quantities positions, including sub positions.
		/// </summary>
		void ShowAddPositionArticle()
		{
			var select_page = new SelectListPage<boq_pos>(
				TranslationManager.GetTranslation(TranslationType.AM_Article) + "/" + TranslationManager.GetTranslation(TranslationType.GUI_Navigation_BOQ),
				RepositoryItem.BoqPosArticle,
				BoqPosArticleTemplate.GetMultiSelectableBoqPosArticleTemplate,
				true, true, true,
				new SearchContext<boq_pos> { AdditionalObj = m_CIncidentObject, Filters = new BoqPosArticleRepository.BoqPosArticleFilterContext() { WithSubPos = true } });

			PushPage(select_page);

			select_page.PageClose = () =>
			{
				SaveIfNew();

				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					foreach (var item in select_page.SelectedObjects)
					{
						var time_flow_item = item.Item.article_id;
						// A position without an article becomes a free text row. Its sale price
						// and price unit come from GetPosInfoFromParent, and its text is the
						// position's short text.
						if (time_flow_item == null)
						{
							double sale_price;
							int price_unit;
							RepositoryItem.BoqPosArticle.GetPosInfoFromParent(m_CIncidentObject, item.Item, out sale_price, out price_unit);
							CommonSettings.DbRepository.SaveObj(new time_flow_article
							{
								time_flow_id = m_BookedTimeFlow,
								company_id = m_CIncidentObject.company_id,
								sale_price = sale_price,
								price_unit = price_unit,
								quantity = item.Quantity,
								rich_text_id = item.Item.short_rich_text_id
							});
						}
						else
						{
							// A position with an article is merged into an existing cached row of
							// that article, or else stored as a new row.
							var time_flow_article = GetTimeFlowArticleFromList(time_flow_item);
							if (time_flow_article != null)
							{
								time_flow_article.quantity += item.Quantity;
							}
							else
							{
								CommonSettings.DbRepository.SaveObj(new time_flow_article()
								{
									article_id = time_flow_item,
									quantity = item.Quantity,
									time_flow_id = m_BookedTimeFlow,
									company_id = m_CIncidentObject.company_id
								});
							}
						}
					}

					transaction.Commit();
				}

				RenderTimeFlowArticle();
			};
		}

		/// <summary>
		/// Two-step selection: first a stock (the first selected entry is used), then positions
		/// within that stock. Cancelling the first step stores nothing, because SaveIfNew only runs
		/// after the second page closes.
		/// </summary>
		void ShowAddStockPosArticle()
		{
			var stock_page = new SelectListPage<stock>(
				TranslationManager.GetTranslation(TranslationType.GUI_StockyardList),
				RepositoryItem.Stock,
				StockTemplate.GetTemplate(true, false),
				false, false, false,
				m_CIncidentObject.company_id
			);

			PushPage(stock_page);

			stock_page.PageClose = () =>
			{
				if (stock_page.SelectedObjects.Count > 0)
				{
					stock sel_stock_id = stock_page.SelectedObjects.First().Item;

					if (sel_stock_id != null)
					{
						var stock_pos_page = new SelectListPage<stock_pos>(
							TranslationManager.GetTranslation(TranslationType.GUI_StockyardPos),
							RepositoryItem.StockPos,
							StockPosTemplate.GetTemplate(true, false),
							true, true, true, sel_stock_id
						);

						PushPage(stock_pos_page);

						stock_pos_page.PageClose = () =>
						{
							SaveIfNew();
							// The stock is attached to the row only at the IsProfiOrEnterprise
							// tier, otherwise stock_id is null. This also replaces the stock of a
							// merged existing row.
							bool isProfi = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise();

							using (var transaction = CommonSettings.DbRepository.BeginWrite())
							{

								foreach (var item in stock_pos_page.SelectedObjects)
								{
									var time_flow_item = item.Item.article_id;
									var time_flow_article = GetTimeFlowArticleFromList(time_flow_item);
									if (time_flow_article != null)
									{
										time_flow_article.quantity += item.Quantity;
										time_flow_article.stock_id = isProfi ? sel_stock_id : null;
									}
									else
									{
										CommonSettings.DbRepository.SaveObj(new time_flow_article
										{
											article_id = time_flow_item,
											quantity = item.Quantity,
											time_flow_id = m_BookedTimeFlow,
											stock_id = isProfi ? sel_stock_id : null,
											company_id = m_CIncidentObject.company_id
										});
									}
								}
								transaction.Commit();
							}

							RenderTimeFlowArticle();
						};
					}
				}
			};
		}

		/// <summary>
		/// Opens a quantity popup for an article row, with a delete option. A closed booking
		/// ignores the tap.
		/// </summary>
		async void OnTimeFlowArticleTapped(object sender, EventArgs e)
		{
			if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen)
			{
				return;
			}

			TELRIRIXLabel label = (TELRIRIXLabel)sender;
			if (label != null)
			{
				var item = (time_flow_article)label.BindingContext;
				if (item != null)
				{
					QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), item.quantity, deleteable: true);
					dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.GENERAL_Article), item.article_id.rich_text_id2);
					// The stock choice is offered only at the IsProfiOrEnterprise tier, and only
					// for rows not taken from a booked transfer or a mobile stock removal.
					if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise() && item.src_pos_ref_id == null && !item.is_stock_taking)
					{
						dialog.SetActionStockInfo(item.stock_id, item.article_id, m_CIncidentObject.company_id);
					}
					// The ident list is read once, before the popup is shown. The same result
					// decides whether the popup shows the ident editor and whether its ident
					// numbers are written back.
					var ident_list = ArticleIdentRepository.GetArticleIdent(item.article_id);
					if (ident_list.Any())
					{
						dialog.SetArticleIdentCustomViewInfo(item);
					}

					await Navigation.PushPopupAsync(dialog);
					dialog.DoGetQuantity = (double quantity) =>
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							// Quantity and stock are always taken from the dialog. Ident numbers
							// are taken only when the article has idents.
							item.quantity = quantity;
							item.stock_id = dialog.GetStockObject();
							if (ident_list.Any())
							{
								item.article_ident_numbers = dialog.GetArticleIdentList();
							}
							transaction.Commit();
						}
						RenderTimeFlowArticle();
					};
					dialog.DoDeleteItem = (delete) =>
					{
						if (delete)
						{
							using (var transaction = CommonSettings.DbRepository.BeginWrite())
							{
								CommonSettings.DbRepository.Remove(item);
								transaction.Commit();
							}
							RenderTimeFlowArticle();
						}
					};
				}
			}
		}

		/// <summary>
		/// Refills the article cache from the booking's rows, ordered by create_date, and redraws
		/// the grid from it. Nothing is drawn for an unsaved booking.
		/// </summary>
		void RenderTimeFlowArticle()
		{
			if (!m_BookedTimeFlow.IsManaged)
			{
				return;
			}

			m_BookedTimeFlowArticleList.Clear();
			foreach (var item in TimeFlowArticleRepository.ObjectsToPushSync(m_BookedTimeFlow).OrderBy(a => a.create_date))
			{
				m_BookedTimeFlowArticleList.Add(item);
			}

			m_TimeFlowArticleFrame.ClearContent();
			if (m_BookedTimeFlowArticleList.Count > 0)
			{
				TELRIRIXGrid articleGrid = new TELRIRIXGrid();

				articleGrid.AddRow(60);
				articleGrid.AddHeaderColValue(0, TranslationManager.GetTranslation(TranslationType.GUI_Artikelnummer), m_GridColWidth * 2, GridUnitType.Absolute);
				articleGrid.AddHeaderColValue(1, TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), m_GridColWidth, GridUnitType.Absolute);
				articleGrid.AddHeaderColValue(2, TranslationManager.GetTranslation(TranslationType.GUI_Unit), m_GridColWidth - 10, GridUnitType.Absolute);
				articleGrid.AddHeaderColValue(3, TranslationManager.GetTranslation(TranslationType.GUI_Description), 2, GridUnitType.Star);

				if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
				{
					articleGrid.AddHeaderColValue(4, "", Fontsheet.DefaultImgWidth + 2, GridUnitType.Absolute);
				}

				for (int i = 0; i < m_BookedTimeFlowArticleList.Count; i++)
				{
					time_flow_article item = m_BookedTimeFlowArticleList[i];
					articleGrid.AddRow(60);
					// Rows with an article show its number, unit and text. Rows without one are
					// free rows that show only an icon, their own unit and their own text, and
					// they open the free article editor instead of the quantity popup.
					if (item.article_id != null)
					{
						Label articleName;
						// A row tied to a stock gets the cart icon so it can be told apart from a
						// plain article row.
						if (item.stock_id != null)
						{
							articleName = articleGrid.AddRowColValue(0, item.article_id.number, "control_baggage_cart.png", TextAlignment.Center);
						}
						else
						{
							articleName = articleGrid.AddRowColValue(0, item.article_id.number, "control_article.png", TextAlignment.Center);
						}

						articleName.BindingContext = item;

						var quantityLabel = articleGrid.AddRowColValue(1, item.quantity + "", "", TextAlignment.End);
						var itemUnit = articleGrid.AddRowColValue(2, item.article_id.article_unit_id?.unit_text, "", TextAlignment.Start);
						var itemDescription = articleGrid.AddRowColValue(3, item.article_id.rich_text_id1 ?? string.Empty, "", TextAlignment.Start);

						// Taps on any cell, including the edit icon, are registered only while the
						// booking is open. All of them pass the first cell, which carries the row
						// as BindingContext.
						if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
						{
							articleName.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowArticleTapped(articleName, null);
								})
							});

							quantityLabel.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowArticleTapped(articleName, null);
								})
							});

							itemUnit.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowArticleTapped(articleName, null);
								})
							});

							itemDescription.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowArticleTapped(articleName, null);
								})
							});

							var edit_col_value = articleGrid.AddImageRowColValue(4, "control_edit_color.png");
							edit_col_value.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowArticleTapped(articleName, null);
								})
							});
						}
					}
					else
					{
						Label freeArticleName = articleGrid.AddRowColValue(0, "", "control_freearticle.png", TextAlignment.Center);
						freeArticleName.BindingContext = item;
						var freeQuantityLabel = articleGrid.AddRowColValue(1, item.quantity + "", "", TextAlignment.End);
						var freeItemUnit = articleGrid.AddRowColValue(2, item.article_unit_id?.unit_text, "", TextAlignment.Start);
						var freeItemDescription = articleGrid.AddRowColValue(3, item.rich_text_id ?? string.Empty, "", TextAlignment.Start);

						if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
						{
							freeArticleName.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowFreeArticleTapped(freeArticleName, null);
								})
							});

							freeQuantityLabel.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowFreeArticleTapped(freeArticleName, null);
								})
							});
							freeItemUnit.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowFreeArticleTapped(freeArticleName, null);
								})
							});

							freeItemDescription.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowFreeArticleTapped(freeArticleName, null);
								})
							});

							var edit_col_value = articleGrid.AddImageRowColValue(4, "control_edit_color.png");
							edit_col_value.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() =>
								{
									OnTimeFlowFreeArticleTapped(freeArticleName, null);
								})
							});
						}
					}
				}

				m_TimeFlowArticleFrame.AddView(articleGrid, articleGrid.RowDefinitions.Count - 1);
				m_TimeFlowArticleFrame.ShowFrameContent();
			}
		}

		/// <summary>
		/// Completes a new article row and stores it. A price_unit of zero or less becomes 1, so 0
		/// is stored as 1 and 100 stays 100.
		/// </summary>
		void SaveFreeArticle(time_flow_article timeArticle)
		{
			using (var transaction = CommonSettings.DbRepository.BeginWrite())
			{
				timeArticle.company_id = m_CIncidentObject.company_id;
				timeArticle.time_flow_id = m_BookedTimeFlow;
				if (timeArticle.price_unit <= 0)
				{
					timeArticle.price_unit = 1;
				}

				CommonSettings.DbRepository.SaveObj(timeArticle);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Opens the free article page, prefilled with an article number when one is given, for
		/// example from an unmatched scan.
		/// </summary>
		void ShowAddFreeArticle(string articleNr = "")
		{
			FreeArticlePage<time_flow_article> add_page = new FreeArticlePage<time_flow_article>(m_CIncidentObject, null);
			if (!string.IsNullOrEmpty(articleNr))
			{
				add_page.SetArticleNumber(articleNr);
			}
			PushPage(add_page);
			add_page.DoGetObjectValue = (time_article) =>
			{
				SaveIfNew();

				// A result without an article is always stored as a new free row. A result with an
				// article adds its quantity to an existing cached row of that article, or else is
				// stored as a new row.
				if (time_article.article_id == null)
				{
					SaveFreeArticle(time_article);

				}
				else
				{
					var obj = GetTimeFlowArticleFromList(time_article.article_id);
					if (obj != null)
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							obj.quantity += time_article.quantity;
							CommonSettings.DbRepository.SaveObj(obj);
							transaction.Commit();
						}
					}
					else
					{
						SaveFreeArticle(time_article);
					}
				}
				RenderTimeFlowArticle();
			};
		}

		/// <summary>
		/// Asks for a quantity, starting at 1, for a scanned article and books it.
		/// </summary>
		async void SaveScanArticle(article articleObj)
		{
			QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), 1, showMinusPlusButton: false);
			dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.GENERAL_Article), articleObj.rich_text_id2);
			await Navigation.PushPopupAsync(dialog);

			dialog.DoGetQuantity = (double qty) =>
			{
				SaveIfNew();
				// The cache lookup runs after SaveIfNew. A new row starts at quantity 0 and then
				// gets the entered amount, so entering 3 gives 3, while an existing row with 2
				// becomes 5.
				time_flow_article ta = GetTimeFlowArticleFromList(articleObj);
				if (ta == null)
				{
					ta = new time_flow_article()
					{
						article_id = articleObj,
						quantity = 0,
						time_flow_id = m_BookedTimeFlow,
						company_id = m_CIncidentObject.company_id
					};
				}

				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					ta.quantity += qty;
					CommonSettings.DbRepository.SaveObj(ta);
					transaction.Commit();
				}

				RenderTimeFlowArticle();
			};
		}

		/// <summary>
		/// Starts a scan and passes the result to ArticleScan.FindAndSaveArticle. A found article
		/// goes to SaveScanArticle, and otherwise the content is passed to ShowAddFreeArticle.
		/// </summary>
		async void OnScanButtonTapped()
		{
			if (CommonSettings.IsUWP)
			{
				// On UWP the result comes back through the UWPScan callback, which is assigned
				// after the scan call is awaited. Other platforms receive the result directly from
				// ScanAsync.
				await ScannerProvider.ScanUWPAsync();
				ScannerProvider.UWPScan = (txt) =>
				{
					DorveRio.Ui.Utilities.HelpClass.ArticleScan.FindAndSaveArticle(this, (article articleObj) =>
					{
						SaveScanArticle(articleObj);
					}, (content) =>
					{
						ShowAddFreeArticle(content);
					}, txt);
				};
			}
			else
			{
				var res = await ScannerProvider.ScanAsync();
				DorveRio.Ui.Utilities.HelpClass.ArticleScan.FindAndSaveArticle(this, (article articleObj) =>
				{
					SaveScanArticle(articleObj);
				}, (content) =>
				{
					ShowAddFreeArticle(content);
				}, res);
			}
		}

		/// <summary>
		/// Opens the free article editor for an existing row. Saving copies quantity, price, text,
		/// article, unit and price unit back onto the stored row, and delete removes it. A closed
		/// booking ignores the tap.
		/// </summary>
		void OnTimeFlowFreeArticleTapped(object sender, EventArgs e)
		{
			if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen)
			{
				return;
			}

			TELRIRIXLabel label = (TELRIRIXLabel)sender;
			if (label != null)
			{
				var item = (time_flow_article)label.BindingContext;
				if (item != null)
				{
					FreeArticlePage<time_flow_article> edit_page = new FreeArticlePage<time_flow_article>(m_CIncidentObject, item);
					PushPage(edit_page);
					edit_page.DoGetObjectValue = (time_article) =>
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							item.quantity = time_article.quantity;
							item.sale_price = time_article.sale_price;
							item.rich_text_id = time_article.rich_text_id;
							item.article_id = time_article.article_id;
							item.article_unit_id = time_article.article_unit_id;
							item.price_unit = time_article.price_unit;
							CommonSettings.DbRepository.SaveObj(item);
							transaction.Commit();
						}
						RenderTimeFlowArticle();
					};
					edit_page.DoDeleteStatus = () =>
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							CommonSettings.DbRepository.Remove(item);
							transaction.Commit();
						}
						RenderTimeFlowArticle();
					};
				}
			}
		}

		/// <summary>
		/// Lets the user pick article sets. A set whose article number is already in the set cache
		/// has its quantity increased, and any other set is stored as a new row.
		/// </summary>
		void ShowAddArticleSet()
		{
			var select_page = new SelectListPage<article>(
				TranslationManager.GetTranslation(TranslationType.AM_ArtikelSet),
				RepositoryItem.ArticleSet,
				ArticleTemplate.GetMultiSelectableArticleSetTemplate,
				true, true, true,
				m_CIncidentObject.company_id
			);

			PushPage(select_page);

			select_page.PageClose = () =>
			{
				SaveIfNew();
				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					foreach (var item in select_page.SelectedObjects)
					{
						// Sets are matched by article number text rather than by object. This
						// assumes every cached set has an article.
						if (m_BookedTimeFlowSetList.Any(x => x.article_id.number.Equals(item.Item.number)))
						{
							m_BookedTimeFlowSetList.Find(x => x.article_id.number.Equals(item.Item.number)).quantity += item.Quantity;
							continue;
						}

						CommonSettings.DbRepository.SaveObj(new time_flow_set
						{
							article_id = item.Item,
							quantity = item.Quantity,
							time_flow_id = m_BookedTimeFlow,
							company_id = m_CIncidentObject.company_id
						});
					}

					transaction.Commit();
				}

				RenderTimeFlowSet();
			};
		}

		/// <summary>
		/// Opens a quantity popup with delete for a set row. A closed booking ignores the tap.
		/// </summary>
		async void OnTimeFlowSetTapped(object sender, EventArgs e)
		{
			if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen)
			{
				return;
			}

			Label label = (Label)sender;
			if (label != null)
			{
				var item = (time_flow_set)label.BindingContext;
				if (item != null)
				{
					QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), (double)item.quantity, deleteable: true);
					dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.GENERAL_Article), item.article_id.rich_text_id2);
					await Navigation.PushPopupAsync(dialog);
					dialog.DoGetQuantity = (double quantity) =>
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							item.quantity = quantity;
							transaction.Commit();
						}
						RenderTimeFlowSet();
					};
					dialog.DoDeleteItem = (delete) =>
					{
						if (delete)
						{
							using (var transaction = CommonSettings.DbRepository.BeginWrite())
							{
								CommonSettings.DbRepository.Remove(item);
								transaction.Commit();
							}
							RenderTimeFlowSet();
						}
					};
				}
			}
		}

		/// <summary>
		/// Refills the set cache in repository order, with no sorting, and redraws the grid.
		/// Nothing is drawn for an unsaved booking.
		/// </summary>
		void RenderTimeFlowSet()
		{
			if (!m_BookedTimeFlow.IsManaged)
			{
				return;
			}

			m_BookedTimeFlowSetList.Clear();
			foreach (var item in TimeFlowSetRepository.ObjectsToPushSync(m_BookedTimeFlow))
			{
				m_BookedTimeFlowSetList.Add(item);
			}

			m_TimeFlowSetFrame.ClearContent();
			if (m_BookedTimeFlowSetList.Count > 0)
			{
				TELRIRIXGrid grid = new TELRIRIXGrid();
				grid.AddRow(60);
				grid.AddHeaderColValue(0, TranslationManager.GetTranslation(TranslationType.GENERAL_Set), m_GridColWidth * 2, GridUnitType.Absolute);
				grid.AddHeaderColValue(1, TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), m_GridColWidth, GridUnitType.Absolute);
				grid.AddHeaderColValue(2, TranslationManager.GetTranslation(TranslationType.GUI_Unit), m_GridColWidth, GridUnitType.Absolute);
				grid.AddHeaderColValue(3, TranslationManager.GetTranslation(TranslationType.GUI_Description), 2, GridUnitType.Star);

				if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
				{
					grid.AddHeaderColValue(4, "", Fontsheet.DefaultImgWidth + 2, GridUnitType.Absolute);
				}

				for (int i = 0; i < m_BookedTimeFlowSetList.Count; i++)
				{
					time_flow_set item = m_BookedTimeFlowSetList[i];
					grid.AddRow(60);
					Label article_label = grid.AddRowColValue(0, item.article_id.number, "control_articleset.png", TextAlignment.Center);
					article_label.BindingContext = item;
					var quantityLabel = grid.AddRowColValue(1, item.quantity + "", "", TextAlignment.End);
					var itemUnit = grid.AddRowColValue(2, item.article_id.article_unit_id?.unit_text, "", TextAlignment.Start);
					var itemDescription = grid.AddRowColValue(3, item.article_id.rich_text_id1 ?? string.Empty, "", TextAlignment.Start);
					if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
					{
						article_label.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowSetTapped(article_label, null);
							})
						});

						quantityLabel.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowSetTapped(article_label, null);
							})
						});

						itemUnit.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowSetTapped(article_label, null);
							})
						});

						itemDescription.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowSetTapped(article_label, null);
							})
						});

						var edit_col_value = grid.AddImageRowColValue(4, "control_edit_color.png");
						edit_col_value.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowSetTapped(article_label, null);
							})
						});

					}
				}

				m_TimeFlowSetFrame.AddView(grid, grid.RowDefinitions.Count - 1);
				m_TimeFlowSetFrame.ShowFrameContent();
			}

		}

		/// <summary>
		/// Lets the user pick charge articles filtered by the incident's company. Each selection
		/// counts as one unit whatever quantity was picked: a new charge starts at 1, and an
		/// existing one goes from 2 to 3.
		/// </summary>
		void ShowAddArticleCharge()
		{
			var select_page = new SelectListPage<article>(
				TranslationManager.GetTranslation(TranslationType.AM_Charge),
				RepositoryItem.ArticleCharge,
				ArticleChargeTemplate.GetTemplate(true),
				true, false, true,
				new SearchContext<article>()
				{
					Filters = new ArticleChargeFilterContext()
					{
						FilterCompanyObj = m_CIncidentObject.company_id
					}
				}
			);

			PushPage(select_page);

			select_page.PageClose = () =>
			{
				SaveIfNew();
				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					foreach (var item in select_page.SelectedObjects)
					{
						if (m_BookedTimeFlowChargeList.Any(x => x.article_id.Equals(item.Item)))
						{
							m_BookedTimeFlowChargeList.Find(x => x.article_id.Equals(item.Item)).quantity += 1;
							continue;
						}

						// The company is taken from the booking here, while other rows take it
						// from the incident.
						CommonSettings.DbRepository.SaveObj(new time_flow_charge
						{
							company_id = m_BookedTimeFlow.company_id,
							article_id = item.Item,
							quantity = 1,
							time_flow_id = m_BookedTimeFlow
						});
					}

					transaction.Commit();
				}

				RenderTimeFlowCharge();
			};
		}

		/// <summary>
		/// Opens a quantity popup with delete for a charge row. A closed booking ignores the tap.
		/// The row is cast from BindingContext without a null check.
		/// </summary>
		async void OnTimeFlowChargeTapped(object sender, EventArgs args)
		{
			if (m_BookedTimeFlow.closed_state == ClosedStateType.abgeschlossen)
			{
				return;
			}

			Label label = (Label)sender;
			if (label != null)
			{
				var item = (time_flow_charge)label.BindingContext;
				QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), (double)item.quantity, deleteable: true);
				await Navigation.PushPopupAsync(dialog);
				dialog.DoGetQuantity = (double quantity) =>
				{
					using (var transaction = CommonSettings.DbRepository.BeginWrite())
					{
						item.quantity = quantity;
						transaction.Commit();
					}
					RenderTimeFlowCharge();
				};
				dialog.DoDeleteItem = (delete) =>
				{
					if (delete)
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							CommonSettings.DbRepository.Remove(item);
							transaction.Commit();
						}
						RenderTimeFlowCharge();
					}
				};
			}
		}

		/// <summary>
		/// Refills the charge cache and draws the grid. The rows are drawn from the query result
		/// itself rather than from the cache list.
		/// </summary>
		void RenderTimeFlowCharge()
		{
			if (!m_BookedTimeFlow.IsManaged)
			{
				return;
			}

			m_BookedTimeFlowChargeList.Clear();
			var timeFlowChargeList = TimeFlowChargeRepository.ObjectsToPushSync(m_BookedTimeFlow);
			foreach (var item in timeFlowChargeList)
			{
				m_BookedTimeFlowChargeList.Add(item);
			}

			m_TimeFlowChargeFrame.ClearContent();
			if (m_BookedTimeFlowChargeList.Count > 0)
			{
				TELRIRIXGrid grid = new TELRIRIXGrid();
				grid.AddRow(60);
				grid.AddHeaderColValue(0, TranslationManager.GetTranslation(TranslationType.GUI_Einkauf), m_GridColWidth * 2, GridUnitType.Absolute);
				grid.AddHeaderColValue(1, TranslationManager.GetTranslation(TranslationType.GENERAL_Quantity), m_GridColWidth, GridUnitType.Absolute);
				grid.AddHeaderColValue(2, TranslationManager.GetTranslation(TranslationType.GUI_Unit), m_GridColWidth, GridUnitType.Absolute);
				grid.AddHeaderColValue(3, TranslationManager.GetTranslation(TranslationType.GUI_Description), 2, GridUnitType.Star);
				if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
				{
					grid.AddHeaderColValue(4, "", Fontsheet.DefaultImgWidth + 2, GridUnitType.Absolute);
				}

				foreach (var item in timeFlowChargeList)
				{
					grid.AddRow(60);
					Label artikel_label = grid.AddRowColValue(0, "", "control_poscost.png", TextAlignment.Center);
					artikel_label.BindingContext = item;
					var quantityLabel = grid.AddRowColValue(1, item.quantity + "", "", TextAlignment.End);
					var itemUnit = grid.AddRowColValue(2, item.article_id.article_unit_id?.unit_text, "", TextAlignment.Start);
					// The description cell shows the article number and text on two lines, because
					// the first column holds only an icon.
					var itemDescription = grid.AddRowColValue(3, item.article_id.number + "\n" + item.article_id.rich_text_id1, "", TextAlignment.Start);

					if (m_BookedTimeFlow.closed_state == ClosedStateType.offen)
					{
						artikel_label.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowChargeTapped(artikel_label, null);
							})
						});

						quantityLabel.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowChargeTapped(artikel_label, null);
							})
						});

						itemUnit.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowChargeTapped(artikel_label, null);
							})
						});

						itemDescription.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowChargeTapped(artikel_label, null);
							})
						});

						var edit_col_value = grid.AddImageRowColValue(4, "control_edit_color.png");
						edit_col_value.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								OnTimeFlowChargeTapped(artikel_label, null);
							})
						});
					}
				}

				m_TimeFlowChargeFrame.AddView(grid, grid.RowDefinitions.Count - 1);
				m_TimeFlowChargeFrame.ShowFrameContent();
			}
		}

		/// <summary>
		/// Opens the OSM position list for the booking. The incident must have bill of quantities
		/// positions, otherwise an info message is shown and nothing opens.
		/// </summary>
		void ShowAddOsmPos()
		{
			if (!RepositoryItem.BoqPos.GetBoqPosList(m_CIncidentObject).Any())
			{
				DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Info), TranslationManager.GetTranslation(TranslationType.AM_EmptyPositionsWarning), TranslationManager.GetTranslation(TranslationType.GENERAL_OK));
				return;
			}

			osm osmObject = null;
			// The OSM record of the booking's last OSM position is reused when one exists,
			// otherwise the page gets null.
			osm_pos last_osm_pos = OsmPosRepository.GetLastOsmPos(m_BookedTimeFlow);

			if (last_osm_pos != null)
			{
				osmObject = last_osm_pos.osm_id;
			}

			// Computed before the page opens. It records that neither an OSM record nor a stored
			// booking existed, so the close callback can detect that the OSM page created them.
			bool is_new = osmObject == null && !m_BookedTimeFlow.IsManaged;

			OsmRecordPosListPage osmRecordList = new OsmRecordPosListPage(m_CIncidentObject, m_BookedTimeFlow, osmObject);
			PushPage(osmRecordList);
			osmRecordList.OnPageClose = () =>
			{
				if (is_new)
				{
					last_osm_pos = OsmPosRepository.GetLastOsmPos(m_BookedTimeFlow);
					// A stored last position after the page closes means a new booking was created
					// through the OSM page, so this is reported through IsNewOrDeletedObject.
					if (last_osm_pos != null && last_osm_pos.IsManaged)
					{
						IsNewOrDeletedObject = true;
					}
				}
				RenderTimeFlowOsmPos();
			};
		}

		/// <summary>
		/// Opens the popup for one OSM position. A change redraws the frame, and a delete removes
		/// the position and then lets CheckForOsmDelete handle the now possibly empty OSM record.
		/// </summary>
		async void OnTimeFlowOsmPosTapped(object sender, EventArgs e)
		{
			Label label = (Label)sender;
			if (label != null)
			{
				osm_pos current = (osm_pos)label.BindingContext;

				OsmPosDialog osmPosDialog = new OsmPosDialog(m_CIncidentObject, m_BookedTimeFlow, current, current.boq_pos_id);
				await Navigation.PushPopupAsync(osmPosDialog);

				osmPosDialog.GetOsmPos = (pos) =>
				{
					RenderTimeFlowOsmPos();
				};

				osmPosDialog.DoDeleteItem = (delete) =>
				{
					if (delete)
					{
						using (var transaction = CommonSettings.DbRepository.BeginWrite())
						{
							CommonSettings.DbRepository.Remove(current);
							transaction.Commit();
						}
						OsmPosRepository.CheckForOsmDelete(m_BookedTimeFlow);
						RenderTimeFlowOsmPos();
					}
				};
			}
		}

		/// <summary>
		/// Redraws the OSM grid, sorted by bill of quantities position. Nothing is drawn for an
		/// unsaved incident.
		/// </summary>
		void RenderTimeFlowOsmPos()
		{
			if (!m_CIncidentObject.IsManaged)
			{
				return;
			}

			// The OSM page may have stored a booking that the page does not hold yet. The stored
			// open booking of the incident is then adopted, and without one nothing is drawn.
			if (!m_BookedTimeFlow.IsManaged)
			{
				var tempTimeFlow = TimeFlowRepository.GetOpenTimeFlow(m_CIncidentObject);
				if (tempTimeFlow == null)
				{
					return;
				}
				m_BookedTimeFlow = tempTimeFlow;
			}
			m_TimeFlowOsmPosFrame.ClearContent();

			var osmPosList = OsmPosRepository.GetOsmPosList(m_BookedTimeFlow).OrderBy(t => t.boq_pos_id);

			if (osmPosList.Any())
			{
				TELRIRIXGrid grid = new OsmGridList(m_BookedTimeFlow.closed_state == ClosedStateType.offen) { OnRowClicked = OnTimeFlowOsmPosTapped }.GetGrid(osmPosList);
				m_TimeFlowOsmPosFrame.AddView(grid, grid.RowDefinitions.Count - 1);
				m_TimeFlowOsmPosFrame.ShowFrameContent();
			}

		}
		/// <summary>
		/// Opens the measure page. The incident must have service object measures, otherwise an
		/// info message is shown and nothing opens.
		/// </summary>
		void ShowAddServiceObjectMeasure()
		{
			var incidentServiceObjectList = CIncidentServiceObjectMeasureRepository.GetCIncidentServiceObjectMeasure(m_CIncidentObject);
			if (!incidentServiceObjectList.Any())
			{
				DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Info), TranslationManager.GetTranslation(TranslationType.AM_ServiceObject_Empty), TranslationManager.GetTranslation(TranslationType.GENERAL_OK));
				return;
			}

			var servideObjectMeasurePage = new TimeFlowServiceObjectPage(m_BookedTimeFlow, incidentServiceObjectList);
			PushPage(servideObjectMeasurePage);

			servideObjectMeasurePage.OnPageClose = (timeFlow) =>
			{
				// The page hands back a booking. It replaces the unsaved one only when it is
				// stored, so a stored booking is never swapped out.
				if (!m_BookedTimeFlow.IsManaged && timeFlow.IsManaged)
				{
					m_BookedTimeFlow = timeFlow;
				}
				RenderTimeFlowServiceObjectMeasure();
			};
		}

		/// <summary>
		/// Asks for confirmation and removes the measure. With a null object the transaction is
		/// disposed without a commit, so nothing changes and nothing is redrawn.
		/// </summary>
		async void DeleteTimeFlowServiceObjectMeasure(time_flow_service_object_measure measureObj)
		{
			if (await UserDialogs.ConfirmAsync(TranslationManager.GetTranslation(TranslationType.GENERAL_Delete), TranslationManager.GetTranslation(TranslationType.GENERAL_Ask_Delete), TranslationManager.GetTranslation(TranslationType.GENERAL_Yes), TranslationManager.GetTranslation(TranslationType.GENERAL_No)))
			{
				using (var transaction = CommonSettings.DbRepository.BeginWrite())
				{
					if (measureObj != null)
					{
						CommonSettings.DbRepository.Remove(measureObj);
						transaction.Commit();
						RenderTimeFlowServiceObjectMeasure();
					}
				}
			}
		}

		/// <summary>
		/// Edits a measure value through a text popup.
		/// </summary>
		async void OnTimeFlowServiceObjectMeasureTapped(object sender, EventArgs e)
		{
			TELRIRIXLabel label = (TELRIRIXLabel)sender;
			time_flow_service_object_measure measure_obj = null;
			if (label != null)
			{
				measure_obj = label.BindingContext as time_flow_service_object_measure;
				var old_text = measure_obj.value;
				TextInputDialog dialog = new TextInputDialog(measure_obj.value, Keyboard.Default, true);
				dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.GUI_Navigation_ServiceObject));
				await Navigation.PushPopupAsync(dialog);
				dialog.DoGetText = (obj_text) =>
				{
					// Unchanged text does nothing. Cleared text goes through the confirmed delete,
					// and any other text is stored and the frame redrawn.
					if(obj_text != old_text){
						if (string.IsNullOrEmpty(obj_text))
						{
							DeleteTimeFlowServiceObjectMeasure(measure_obj);
						}
						else
						{
							using (var transaction = CommonSettings.DbRepository.BeginWrite())
							{
								measure_obj.value = obj_text;
								CommonSettings.DbRepository.SaveObj(measure_obj);
								transaction.Commit();
							}
							RenderTimeFlowServiceObjectMeasure();
						}
					}
				};
				dialog.DoDeleteText = () =>
				{
					DeleteTimeFlowServiceObjectMeasure(measure_obj);
				};
			}
		}

		/// <summary>
		/// Redraws the measure grid. The frame is cleared first, so it ends up empty for an unsaved
		/// booking or one without measures.
		/// </summary>
		void RenderTimeFlowServiceObjectMeasure()
		{
			m_TimeFlowServiceObjectMeasureFrame.ClearContent();

			var servideObjectMeasureList = TimeFlowServiceObjectMeasureRepository.GetTimeFlowServiceObjectMeasure(m_BookedTimeFlow);

			if (!m_BookedTimeFlow.IsManaged || !servideObjectMeasureList.Any())
			{
				return;
			}

			TELRIRIXGrid grid = new ServiceObjectMeasureGridList(m_BookedTimeFlow.closed_state == ClosedStateType.offen) { OnRowClicked = OnTimeFlowServiceObjectMeasureTapped }.GetGrid(servideObjectMeasureList.ToList());
			// The item count here is the measure count itself, because this grid comes from
			// ServiceObjectMeasureGridList rather than a header-plus-rows grid built on this page.
			m_TimeFlowServiceObjectMeasureFrame.AddView(grid, servideObjectMeasureList.Count());
			m_TimeFlowServiceObjectMeasureFrame.ShowFrameContent();

		}

		/// <summary>
		/// After confirmation, reopens the signature page for the booking, passing its work_done
		/// flag, so a missing signature can be completed.
		/// </summary>
		async void OnSignatureTextTapped()
		{
			if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Attention), TranslationManager.GetTranslation(TranslationType.GUI_SignTimeFlow_AskClearFailureReason), TranslationManager.GetTranslation(TranslationType.GENERAL_Yes), TranslationManager.GetTranslation(TranslationType.GENERAL_No)))
			{
				SignaturePage.ShowSignaturePage(this, m_BookedTimeFlow, m_BookedTimeFlow.work_done);
			}
		}

		/// <summary>
		/// Deletes the open booking together with its OSM and measure data, but only when no
		/// positions, articles, sets or charges remain.
		/// </summary>
		async void OnDeleteButtonClicked(object sender, EventArgs args)
		{
			// Only positions, articles, sets and charges decide whether deletion is blocked. OSM
			// positions are listed in the message when present, but do not block deletion on their
			// own.
			if (m_TimeFlowPosFrame.GetItemCount() + m_TimeFlowArticleFrame.GetItemCount() + m_TimeFlowSetFrame.GetItemCount() + m_TimeFlowChargeFrame.GetItemCount() != 0)
			{
				var itemsMsg = TranslationManager.GetTranslation(TranslationType.AM_IncidentItems_InProgressMsg);
				if (m_TimeFlowPosFrame.GetItemCount() != 0)
				{
					itemsMsg += TranslationManager.GetTranslation(TranslationType.AM_Position) + "\n";
				}
				if (m_TimeFlowArticleFrame.GetItemCount() != 0)
				{
					itemsMsg += TranslationManager.GetTranslation(TranslationType.AM_Artikel) + "\n";
				}
				if (m_TimeFlowSetFrame.GetItemCount() != 0)
				{
					itemsMsg += TranslationManager.GetTranslation(TranslationType.AM_ArtikelSet) + "\n";
				}
				if (m_TimeFlowChargeFrame.GetItemCount() != 0)
				{
					itemsMsg += TranslationManager.GetTranslation(TranslationType.AM_Purchase) + "\n";
				}
				if (m_TimeFlowOsmPosFrame.GetItemCount() != 0)
				{
					itemsMsg += TranslationManager.GetTranslation(TranslationType.AM_OSMPosition) + "\n";
				}
				await DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Warning), itemsMsg, TranslationManager.GetTranslation(TranslationType.GENERAL_OK));

				return;
			}

			if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.GENERAL_Info), TranslationManager.GetTranslation(TranslationType.AM_PositionsDelete_AskConfirm), TranslationManager.GetTranslation(TranslationType.GENERAL_Yes), TranslationManager.GetTranslation(TranslationType.GENERAL_No)))
			{
				return;
			}

			// OSM and measure data are removed through their repositories before the booking
			// itself is removed in its own transaction.
			OsmRepository.DeleteTimeFlowItems(m_BookedTimeFlow);
			TimeFlowServiceObjectMeasureRepository.DeleteServiceObjectItems(m_BookedTimeFlow, true);

			using (var transaction = CommonSettings.DbRepository.BeginWrite())
			{
				CommonSettings.DbRepository.Remove(m_BookedTimeFlow);
				transaction.Commit();
			}

			// The page is closed right after deletion, and the flag reaches the caller through
			// OnPageClose in OnDisappearing.
			IsNewOrDeletedObject = true;
			PopPage();
		}

		/// <summary>
		/// Both callbacks run every time the page disappears, including when a pushed child page
		/// covers it. Subscribers can therefore be called more than once per page.
		/// </summary>
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			OnPageClose?.Invoke(IsNewOrDeletedObject);
			NewCIncident?.Invoke(m_CIncidentObject);
		}
	}
}

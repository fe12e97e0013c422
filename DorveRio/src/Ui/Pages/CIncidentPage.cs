/*
 * Shows one c_incident record as a scrollable page and offers the actions that belong to it. The
 * page has a summary, the addresses, the contact, the appointment and task, and lists of time
 * flows, supplier orders, article bookings and osm entries, with a sub-menu of actions at the top.
 * The constructor stores the incident and the optional appointment and task. It builds the frames,
 * wires each add button to an entry mask and sets visibility from feature and permission checks.
 * It then calls RenderTitle, RenderToolbar and RenderPage in that order, and RenderPage assembles
 * the layout under a loading dialog. Child pages get OnPageClose callbacks that rebuild only the
 * list they affect. Note and delivery-address edits are saved in a write transaction and redrawn
 * in place, and the page registers itself with the shared AutoTimeFrame from CommonSettings, shows
 * it in the footer and may stop it when the page disappears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

using DorveRio;
using DorveRio.BaseObjects.Translation;
using DorveRio.BaseObjects;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Repository;
using DorveRio.Ui;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using Realms;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Pages.OsmPage;
using DorveRio.Ui.Pages.SchedulerPage;
using DorveRio.Ui.Pages.TilePage;

namespace DorveRio.Ui.Pages
{
	/// <summary>
	/// Öffnen einer C-Vorgangs möglichkeit von allen Modulen
	/// </summary>
	public class CIncidentPage : TELRIRIXContentPage
	{
		/// <summary>
		/// The incident shown on the page; every render method and child page reads from it, and
		/// the note and delivery-address edits write into it.
		/// </summary>
		private c_incident m_CIncidentObject;
		/// <summary>
		/// Optional appointment the page was opened from; when set, RenderToolbar prefixes the
		/// title and adds a detail item, and time flow pages receive it.
		/// </summary>
		private scheduler_appointment m_SchedulerAppointment;

		/// <summary>
		/// The four list frames with add buttons; their contents are cleared and refilled by the
		/// matching Render...Objects methods.
		/// </summary>
		private TELRIRIXHeaderChildFrame m_TimeFlowList;
		private TELRIRIXHeaderChildFrame m_SOrderList;
		private TELRIRIXHeaderChildFrame m_BookingList;
		private TELRIRIXHeaderChildFrame m_OsmList;
		private TELRIRIXHeaderChildFrame m_AddressData;
		private TELRIRIXHeaderChildFrame m_ContactData;
		/// <summary>
		/// Container for the address frames, rebuilt by RenderAddressLayout so that setting a
		/// delivery address can replace the single customer frame with two frames side by side.
		/// </summary>
		private StackLayout m_AddressLayout;
		/// <summary>
		/// Appointment frame; it only reacts to taps when the user holds APPOINTMENTSHOW.
		/// </summary>
		private TELRIRIXTitleFrame m_AppointmentInfoFrame;
		private scheduler_task m_SchedulerTask;
		private TELRIRIXTitleFrame m_SchedulerTaskInfoFrame;
		/// <summary>
		/// Service object devices frame; it is visible only when the incident has a service object.
		/// </summary>
		private TELRIRIXTitleFrame m_ServiceObjectList;

		private TELRIRIXTitleFrame m_CIncidentNoteFrame;


		/// <summary>
		/// Sub-menu bar at the top of the page; RenderToolbar fills it, so it must exist before
		/// that call.
		/// </summary>
		private SubMenuToolBar m_SubMenu;
		/// <summary>
		/// Footer below the scroll view that holds the shared AutoTimeFrame; it is refilled in
		/// RenderPageFooterLayout each time the page appears.
		/// </summary>
		private StackLayout m_FooterLayout;

		/// <summary>
		/// scheduler and taskObj may be null. All frames are built before RenderToolbar and
		/// RenderPage run, because both of those methods use them.
		/// </summary>
		public CIncidentPage(c_incident cincidentObject, scheduler_appointment scheduler = null, scheduler_task taskObj = null)
		{
			m_CIncidentObject = cincidentObject;
			m_SchedulerAppointment = scheduler;
			m_SchedulerTask = taskObj;

			m_TimeFlowList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.CIncidentTimeFlowList));
			m_TimeFlowList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowTimeFlowMask();
				})
			});
			m_SOrderList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.CIncidentOrderList));
			m_SOrderList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowSOrderMask();
				})
			});
			// The order list is shown only when all three hold: the Profi or Enterprise tier, the
			// new-order feature, and the NEWSORDER permission.
			m_SOrderList.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise() && CommonSettings.FeatureManagerInstance.CanNewSOrder && PermissionManager.HasPermission(DeviceUserPermissions.NEWSORDER);

			m_BookingList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.CIncidentBookingList));
			m_BookingList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowStockBookingMask();
				})
			});
			// Bookings need the Profi or Enterprise tier and the NEWTAKING permission.
			m_BookingList.IsVisible = CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise() && PermissionManager.HasPermission(DeviceUserPermissions.NEWTAKING);

			m_OsmList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.CIncidentOsmList));
			m_OsmList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() =>
				{
					ShowOsmMask();
				})
			});
			m_OsmList.IsVisible = CommonSettings.FeatureManagerInstance.CanOsm;

			m_ServiceObjectList = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.ServiceObjectText));
			// Hidden unless the incident references a service object; RenderServiceObjectData
			// returns early in the same case.
			m_ServiceObjectList.IsVisible = m_CIncidentObject.service_object_id != null;

			m_CIncidentNoteFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentDetails));

			m_AddressData = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.CIncidentAddressText));
			// Address and contact frames only list data, so their add buttons are hidden.
			m_AddressData.ShowHideAddButton(false);

			m_AddressLayout = new StackLayout();

			m_ContactData = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.CIncidentContactText));
			m_ContactData.ShowHideAddButton(false);

			// EndAndExpand pushes the footer to the bottom of the outer layout, below the scroll
			// view.
			m_FooterLayout = new StackLayout() { VerticalOptions = LayoutOptions.EndAndExpand };

			// Without APPOINTMENTSHOW the frame gets an empty action text and no tap handler, so
			// it still shows the appointment but cannot open it.
			if (PermissionManager.HasPermission(DeviceUserPermissions.APPOINTMENTSHOW))
			{
				m_AppointmentInfoFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentTerminDetails), TranslationManager.GetTranslation(TranslationType.ShowText));
				m_AppointmentInfoFrame.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						ShowAppointmentDone();
					})
				});
			}
			else
			{
				m_AppointmentInfoFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentTerminDetails), string.Empty);
			}

			m_SchedulerTaskInfoFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.SchedulerTask), TranslationManager.GetTranslation(TranslationType.ShowText));

			m_SubMenu = new SubMenuToolBar();

			// RenderToolbar may overwrite this title when an appointment is present, so this call
			// must come first.
			RenderTitle(TranslationManager.GetTranslation(TranslationType.CIncidentTitle));
			RenderToolbar();
			RenderPage();
		}

		/// <summary>
		/// Drops the page's references to the incident, the appointment and several list frames.
		/// </summary>
		public override void DisposePage()
		{
			m_CIncidentObject = null;
			m_SchedulerAppointment = null;

			m_TimeFlowList = null;
			m_SOrderList = null;
			m_BookingList = null;
			m_AddressData = null;
			m_ContactData = null;
		}

		/// <summary>
		/// Builds the whole page content. Because the method is async void, any exception is caught
		/// here and written to the error journal with a method tag. Content is assigned only at the
		/// very end, so if the build fails the previous content stays on screen.
		/// </summary>
		public override async void RenderPage()
		{
			try
			{
				// The loading dialog is disposed when the using block ends, which happens both on
				// success and when an exception leaves the block.
				using (UserDialogs.Loading(TranslationType.GlobalLoadingText))
				{
					// The short await yields to the UI thread, so the loading dialog can be drawn
					// before the synchronous build below runs.
					await Task.Delay(50);

					var fixmanComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentOverview));
					fixmanComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CIncidentNr), m_CIncidentObject.show_number, false);
					fixmanComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CIncidentCustomer), m_CIncidentObject.customer_id?.number, false);
					if (m_CIncidentObject.project_id != null)
					{
						fixmanComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.ProjectText), m_CIncidentObject.project_id.number, false);
					}

					// The red settlement line appears only when settlement_helper is non-empty.
					// Its text comes from the attribute value of the settlement enum.
					if (!string.IsNullOrEmpty(m_CIncidentObject.settlement_helper))
					{
						fixmanComponent.AddColorLabelLine(TranslationManager.GetTranslation(TranslationType.CIncidentVT), Color.Red, true, m_CIncidentObject.settlement.GetEnumAttributeValue());
					}
					if (m_CIncidentObject.service_object_id != null)
					{
						fixmanComponent.AddColorLabelLine(TranslationManager.GetTranslation(TranslationType.ServiceObjectText), Color.Green, false, m_CIncidentObject.service_object_id?.number + " " + m_CIncidentObject.service_object_id?.name);
					}
					// MergeBoolean chooses the "done" or the "not done" translation according to
					// work_done.
					fixmanComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CIncidentSettlement), m_CIncidentObject.work_done.MergeBoolean(TranslationType.CIncidentSettlementDone, TranslationType.CIncidentSettlementNotDone), false);
					fixmanComponent.AddSeparator();

					var subjectComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentSubject));
					subjectComponent.AddView(new TELRIRIXLabel(m_CIncidentObject.subject));
					subjectComponent.AddSeparator();

					// Only users with NEWCINCIDENT get the action text and the tap that opens the
					// note editor; the note text itself is shown to everyone.
					if (PermissionManager.HasPermission(DeviceUserPermissions.NEWCINCIDENT))
					{
						m_CIncidentNoteFrame.SetFrameActionText(TranslationManager.GetTranslation(TranslationType.ShowText));
						m_CIncidentNoteFrame.GestureRecognizers.Add(new TapGestureRecognizer()
						{
							Command = new Command(() =>
							{
								ShowEditNotes();
							})
						});
					}

					m_CIncidentNoteFrame.AddView(new TELRIRIXLabel(m_CIncidentObject.note));

					m_CIncidentNoteFrame.AddSeparator();

					// Fills m_AddressLayout before it is placed into the content below.
					RenderAddressLayout();

					var contactComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentContactMask));
					// string.Format turns null parts into empty strings. The contact frame is
					// shown if any of manager name, phone or reachability time has text; for
					// example null, "" and null give "" and the frame is hidden.
					if (!string.IsNullOrEmpty(string.Format("{0}{1}{2}", m_CIncidentObject.counterpart_address_rel_id?.sub_address_id?.full_name, m_CIncidentObject.reachable_phone, m_CIncidentObject.reachable_when)))
					{
						contactComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.ManagerText), m_CIncidentObject.counterpart_address_rel_id?.sub_address_id?.full_name, false);
						contactComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.ReachabilityPhone), m_CIncidentObject.reachable_phone, false);
						contactComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.ReachabilityWhen), m_CIncidentObject.reachable_when, false);
						contactComponent.AddSeparator();
					}
					else
					{
						contactComponent.IsVisible = false;
					}

					var labourComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncidentCommissionMask));
					labourComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.PrincipalText), m_CIncidentObject.customer_id.manager_address_id?.full_name, false);
					labourComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CIncidentRefNumber), m_CIncidentObject.customer_ref_number, false);
					labourComponent.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CIncidentCommission), m_CIncidentObject.customer_commission, false);
					labourComponent.AddSeparator();

					// The banner text is built from up to two messages: "not accepted" and
					// "customer blocked". When both apply they are joined with a newline; when
					// neither applies the text stays empty and the banner is hidden.
					string state = "";
					if (m_CIncidentObject.accept_state == AcceptanceType.NotAccepted)
					{
						state = TranslationManager.GetTranslation(TranslationType.CIncidentState);
					}
					if (m_CIncidentObject.customer_id.is_blocked == true)
					{
						if (!string.IsNullOrEmpty(state))
						{
							state += "\n";
						}
						state += TranslationManager.GetTranslation(TranslationType.CustomerLocked);
					}
					var topMessageLable = new TELRIRIXHeaderStateInfo(state)
					{
						IsVisible = !string.IsNullOrEmpty(state)
					};

					// These three list frames read their data from repositories; each clears its
					// frame first, except where it returns early.
					RenderServiceObjectData();
					RenderAddressData();
					RenderContactData();

					// Fills the appointment and task frames and the four record lists.
					RenderContentList();

					// With auto time enabled, the shared tracker is first told about this
					// incident. It is switched to this incident only when it is not showing or has
					// no tracking object, so a tracker that is already running for an incident
					// keeps it.
					if (DeviceConfig.ShowAutoTime == AutoTimeConfigurationType.Enabled)
					{
						CommonSettings.AutoTimeFrame.SetChangedCIncident(m_CIncidentObject);
						if (!CommonSettings.AutoTimeFrame.IsShowing || CommonSettings.AutoTimeFrame.TimeTrackingObj == null)
						{
							CommonSettings.AutoTimeFrame.SetCIncident(m_CIncidentObject, true);
						}

						if (CommonSettings.AutoTimeFrame.TimeTrackingObj != null)
						{
							// Saving and closing from the tracker then opens this page's time flow
							// mask.
							CommonSettings.AutoTimeFrame.TimeTrackingObj.OnSaveClose = ShowTimeFlowMask;
						}
					}

					// The order of the children below is the order of the frames on screen.
					StackLayout content = new StackLayout() { Spacing = 5 };
					content.Children.Add(topMessageLable);
					content.Children.Add(fixmanComponent);
					content.Children.Add(m_AddressLayout);
					content.Children.Add(contactComponent);
					content.Children.Add(m_AppointmentInfoFrame);
					content.Children.Add(m_SchedulerTaskInfoFrame);
					content.Children.Add(subjectComponent);
					content.Children.Add(m_TimeFlowList);
					content.Children.Add(m_SOrderList);
					content.Children.Add(m_BookingList);
					content.Children.Add(m_OsmList);
					content.Children.Add(m_CIncidentNoteFrame);
					content.Children.Add(labourComponent);
					content.Children.Add(m_ServiceObjectList);
					content.Children.Add(m_AddressData);
					content.Children.Add(m_ContactData);

					// Outer layout: the sub-menu stays at the top, only the middle content
					// scrolls, and the footer sits below it, outside the scroll view.
					StackLayout layout = new StackLayout();
					layout.Padding = 0;
					layout.Spacing = 0;
					layout.Children.Add(m_SubMenu);
					layout.Children.Add(new ScrollView()
					{
						Content = content
					});
					layout.Children.Add(m_FooterLayout);
					Content = layout;
				}

			}
			catch (Exception ex)
			{
				SaveErrorJournal.SaveError("CIncidentPage-RenderPage\n" + ex.Message);
			}
		}

		/// <summary>
		/// The delete item is added only for an incident that is managed by the database but still
		/// has id 0. ToolbarItems is only added to here, so this method is meant to run once per
		/// page.
		/// </summary>
		public override void RenderToolbar()
		{
			if (m_CIncidentObject.IsManaged == true && m_CIncidentObject.id == 0)
			{
				ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DeleteText), "control_deletebasket.png",
					OnDeleteClicked, ToolbarItemOrder.Primary, 0)
				);
			}

			if (m_SchedulerAppointment != null)
			{
				// When opened from an appointment, the title becomes "<appointment> - <incident>",
				// overriding the title set in the constructor.
				RenderTitle(TranslationManager.GetTranslation(TranslationType.TerminText) + " - " + TranslationManager.GetTranslation(TranslationType.CIncidentTitle));
				ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.DetailText), "control_information.png",
					ShowSchedulerDetails, ToolbarItemOrder.Primary, 2)
				);
			}

			m_SubMenu.IsVisible = true;

			int count;

			if (CommonSettings.FeatureManagerInstance.CanAnnex)
			{
				// The annex entry carries the number of files attached to the incident, and the
				// annex and photo entries appear only when the annex feature is enabled.
				count = FileRefRepository.GetAllIncidentFile(m_CIncidentObject).Count();
				m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.CIncidentAnnex), ShowAnnexMask, count, true);
				m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.CIncidentPage_Menu_TakePhoto), ShowUsePhotoMask);
			}
			// The appointment count and the chat entry are added whatever the tier or permissions.
			count = RepositoryItem.SchedulerAppointment.AllForCIncident(m_CIncidentObject).Count();
			m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.CIncidentSchedulerApp), ShowShedulerMask, count);
			m_SubMenu.AddSubMenu("Chats", ShowChatMask);

			if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
			{
				count = RepositoryItem.SchedulerTask.GetAllIncidentTask(m_CIncidentObject).Count();
				m_SubMenu.AddVerticalLineSeperator(true);
				m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.SchedulerTask), ShowSchedulerTaskMask, count);
			}

			// Die Anhängendenfunktionen sollte nur in der Auftragsmaske angezeigt werden
			if (m_CIncidentObject.id > 0)
			{
				// For a saved incident (id > 0), the follow-up entry needs EDITINCIDENTS. The
				// delivery-address entry needs NEWCINCIDENT and appears only while no delivery
				// address is set.
				if (PermissionManager.HasPermission(DeviceUserPermissions.EDITINCIDENTS))
				{
					m_SubMenu.AddVerticalLineSeperator(true);
					m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.CIncidentDefaultAddress), ShowFollowOrderMask);
				}

				if (m_CIncidentObject.delivery_address_rel_id == null && PermissionManager.HasPermission(DeviceUserPermissions.NEWCINCIDENT))
				{
					m_SubMenu.AddVerticalLineSeperator(true);
					m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.CIncidentChangeDeliveryAddress), ChangeDeliveryAddressRel);
				}
			}
			else
			{
				// For an unsaved incident, the "new" entry and the delivery-address entry are both
				// added without permission checks.
				m_SubMenu.AddVerticalLineSeperator(true);
				m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.NewText), ShowFollowOrderMask, true);
				m_SubMenu.AddSubMenu(TranslationManager.GetTranslation(TranslationType.CIncidentChangeDeliveryAddress), ChangeDeliveryAddressRel);
			}
		}

		public override void RenderTitle(string title)
		{
			Title = title;
		}

		/// <summary>
		/// Appointment and task frames are filled first, then the four record lists.
		/// </summary>
		private void RenderContentList()
		{
			RenderAppointmentInfoFrame();
			RenderTaskInfoFrame();

			RenderTimeFlowObjects();
			RenderSOrderObjects();
			RenderStocktakeObjects();
			RenderOsmObjects();
		}

		private void RenderTimeFlowObjects()
		{
			// Clearing first matters because the method runs again from child-page callbacks;
			// without it, entries would be duplicated.
			m_TimeFlowList.ClearContent();
			var layouts = GetTimeFlowLayout();
			m_TimeFlowList.AddItems(false, layouts);
		}

		private void RenderSOrderObjects()
		{
			m_SOrderList.ClearContent();
			var layouts = GetSOrderLayout();
			m_SOrderList.AddItems(false, layouts);
		}

		private void RenderStocktakeObjects()
		{
			m_BookingList.ClearContent();
			var layouts = GetArticleBookingLayout();
			m_BookingList.AddItems(false, layouts);
		}

		private void RenderOsmObjects()
		{
			m_OsmList.ClearContent();
			var layouts = GetOsmLayout();
			m_OsmList.AddItems(false, layouts);
		}

		/// <summary>
		/// Has two modes. Without a delivery address, one green frame shows the customer address.
		/// With one, a green operation frame shows the delivery sub-address next to a frame with
		/// the customer address, and tapping either opens its own address.
		/// </summary>
		private void RenderAddressLayout()
		{
			// Called again after the delivery address changes, so the old frames are removed
			// before new ones are added.
			m_AddressLayout.Children.Clear();
			m_AddressLayout.Padding = 0;

			if (m_CIncidentObject.delivery_address_rel_id == null)
			{
				var addressComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.AddressText), TranslationManager.GetTranslation(TranslationType.VisualizeText));
				addressComponent.AddLayout(DataLayoutProvider.GetAddressLabelLayout(m_CIncidentObject.customer_id?.address_id?.street,
																					m_CIncidentObject.customer_id?.address_id?.country_helper,
																					m_CIncidentObject.customer_id?.address_id?.zipcode,
																					m_CIncidentObject.customer_id?.address_id?.city,
																					m_CIncidentObject.customer_id?.address_id?.full_name,
																					color: Color.Green));
				addressComponent.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						ShowAddressInBrowser();
					})
				});
				addressComponent.AddSeparator();

				m_AddressLayout.Spacing = 0;
				m_AddressLayout.Children.Add(addressComponent);
			}
			else
			{
				var deliveryAddressComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.AddressText), TranslationManager.GetTranslation(TranslationType.VisualizeText));

				deliveryAddressComponent.HorizontalOptions = LayoutOptions.FillAndExpand;
				deliveryAddressComponent.AddLayout(DataLayoutProvider.GetAddressLabelLayout(m_CIncidentObject.customer_id?.address_id?.street,
																					m_CIncidentObject.customer_id?.address_id?.country_helper,
																					m_CIncidentObject.customer_id?.address_id?.zipcode,
																					m_CIncidentObject.customer_id?.address_id?.city,
																					m_CIncidentObject.customer_id?.address_id?.full_name));

				deliveryAddressComponent.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						ShowAddressInBrowser();
					})
				});

				var workAddressComponent = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.OperationText), TranslationManager.GetTranslation(TranslationType.VisualizeText));

				workAddressComponent.HorizontalOptions = LayoutOptions.FillAndExpand;
				workAddressComponent.AddLayout(DataLayoutProvider.GetAddressLabelLayout(m_CIncidentObject.delivery_address_rel_id?.sub_address_id?.street,
																					m_CIncidentObject.delivery_address_rel_id?.sub_address_id?.country_helper,
																					m_CIncidentObject.delivery_address_rel_id?.sub_address_id?.zipcode,
																					m_CIncidentObject.delivery_address_rel_id?.sub_address_id?.city,
																					m_CIncidentObject.delivery_address_rel_id?.sub_address_id?.full_name,
																					color: Color.Green));

				workAddressComponent.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						ShowAddressInBrowser(true);
					})
				});

				m_AddressLayout.Children.Add(new StackLayout()
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 2,
					Children =
					{
						workAddressComponent,
						DataLayoutProvider.GetVerticalLineSeperator(),
						deliveryAddressComponent
					}
				});

				// The extra horizontal separator is added only on iOS and UWP.
				if (CommonSettings.IsIOS || CommonSettings.IsUWP)
				{
					m_AddressLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());
				}
			}
		}

		private void RenderAppointmentInfoFrame()
		{
			// Passes the appointment even when it is null; the helper decides how the frame looks
			// in that case.
			AppointmentHelper.RenderAppointmentInfoFrame(m_AppointmentInfoFrame, m_SchedulerAppointment, true);
		}

		private void RenderTaskInfoFrame()
		{
			SchedulerPage.SchedulerTaskHelper.RenderTasktInfoFrame(this, m_SchedulerTaskInfoFrame, m_SchedulerTask);
		}

		/// <summary>
		/// The footer is visible only when auto time is enabled. The same AutoTimeFrame instance
		/// from CommonSettings is cleared and re-added each time the page appears.
		/// </summary>
		private void RenderPageFooterLayout()
		{
			m_FooterLayout.IsVisible = (DeviceConfig.ShowAutoTime == AutoTimeConfigurationType.Enabled);
			m_FooterLayout.Children.Clear();
			m_FooterLayout.Children.Add(CommonSettings.AutoTimeFrame);
		}

		/// <summary>
		/// Opens a time flow entry for the incident the tracker currently holds. If that is this
		/// incident, or the tracker holds none, the appointment is passed along; if it is another
		/// incident, the page opens for that incident without the appointment.
		/// </summary>
		private void ShowTimeFlowMask()
		{
			CIncidentBookingDetailPage page;

			var changedCIncidentObj = CommonSettings.AutoTimeFrame.GetCIncident();
			if (changedCIncidentObj == null)
			{
				changedCIncidentObj = m_CIncidentObject;
			}

			if (changedCIncidentObj.Equals(m_CIncidentObject))
			{
				page = new CIncidentBookingDetailPage(m_CIncidentObject, null, m_SchedulerAppointment);
			}
			else
			{
				// Can only be the case if the Aut-Time-Tracker is running and we do not come from the Page of the running cIncident
				page = new CIncidentBookingDetailPage(changedCIncidentObj, null);
			}

			// The list is rebuilt only when the child page reports true.
			page.OnPageClose = (isnew) =>
			{
				if (isnew) RenderTimeFlowObjects();
			};
			PushPage(page);
		}


		/// <summary>
		/// Works in two steps. A supplier selection page, filtered by the incident's company, opens
		/// first. When it closes, the first selected supplier opens an SOrderPage; if nothing was
		/// selected, nothing else happens.
		/// </summary>
		private void ShowSOrderMask()
		{
			var select_page = new SelectListPage<supplier>(TranslationManager.GetTranslation(TranslationType.CIncidentShowOrderSupplierSelect), RepositoryItem.Supplier, SupplierTemplate.GetTemplate(false), additionalObj: m_CIncidentObject.company_id);
			PushPage(select_page);
			// waits until BackButton is pressed
			select_page.PageClose = new Action(() =>
			{
				if (select_page.SelectedObjects.Count > 0)
				{
					WrappedSelection<supplier> selectedObject = select_page.SelectedObjects.First();
					supplier selected_Obj = selectedObject.Item;
					if (selected_Obj != null)
					{
						var page = new SOrderPage(m_CIncidentObject, selected_Obj);
						page.OnPageClose = (isnew) =>
						{
							if (isnew)
							{
								RenderSOrderObjects();
							}
						};
						PushPage(page);
					}
				}
			});
		}

		/// <summary>
		/// A saved incident opens a new incident page for the same customer. An unsaved one is
		/// passed itself, so the new incident page edits it.
		/// </summary>
		private void ShowFollowOrderMask()
		{
			// Öffne Auftrag  (isFolowOrder = true)
			if (m_CIncidentObject.id > 0)
			{
				PushPage(new NewIncidentPage(null, m_CIncidentObject.customer_id));
			}
			else
			{
				PushPage(new NewIncidentPage(m_CIncidentObject));
			}
		}

		/// <summary>
		/// Reachable only when an appointment exists, since the toolbar item is added only then. An
		/// unsaved appointment (id 0) opens in the editor, a saved one in the detail page.
		/// </summary>
		private void ShowSchedulerDetails()
		{

			if (m_SchedulerAppointment.id == 0)
			{
				PushPage(new NewAppointmentPage(m_SchedulerAppointment, null, null));
			}
			else
			{
				PushPage(new SchedulerAppPage(m_SchedulerAppointment));
			}
		}

		private void ShowStockBookingMask()
		{
			// Same two-step flow as ShowSOrderMask, with stocks instead of suppliers and
			// ArticleBookingPage as the second step.
			var select_page = new SelectListPage<stock>(TranslationManager.GetTranslation(TranslationType.CIncidentShowStockSelect), RepositoryItem.Stock, StockTemplate.GetTemplate(true), additionalObj: m_CIncidentObject.company_id);
			PushPage(select_page);
			// waits until BackButton is pressed
			select_page.PageClose = new Action(() =>
			{
				if (select_page.SelectedObjects.Count > 0)
				{
					WrappedSelection<stock> selectedObject = select_page.SelectedObjects.First();
					stock selected_Obj = selectedObject.Item;
					if (selected_Obj != null)
					{
						var page = new ArticleBookingPage(m_CIncidentObject, selected_Obj);
						page.OnPageClose = (isnew) =>
						{
							if (isnew)
							{
								RenderStocktakeObjects();
							}
						};
						PushPage(page);
					}
				}
			});
		}

		private void ShowOsmMask()
		{
			// Osm entries need bill-of-quantities positions; without any, an alert is shown and no
			// page opens.
			if (!RepositoryItem.BoqPos.GetBoqPosList(m_CIncidentObject).Any())
			{
				DisplayAlert(TranslationManager.GetTranslation(TranslationType.InformationText),
							 TranslationManager.GetTranslation(TranslationType.CIncidentOsmNotFound),
							 TranslationManager.GetTranslation(TranslationType.OkayText));
				return;
			}

			var page = new OsmWithoutTimeFlowPage(m_CIncidentObject);
			page.OnPageClose = (isnew) =>
			{
				if (isnew)
				{
					RenderOsmObjects();
				}
			};

			PushPage(page);
		}

		/// <summary>
		/// Opens a text editor popup with the current note. When the dialog returns text, the note
		/// is saved and the note frame content is rebuilt from the saved value.
		/// </summary>
		private async void ShowEditNotes()
		{
			var dialog = new TextEditorDialog(m_CIncidentObject.note);
			await Navigation.PushPopupAsync(dialog);

			dialog.DoGetText = (text) =>
			{
				// The change and the save happen inside one write transaction and take effect on
				// Commit.
				using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
				{
					m_CIncidentObject.note = text;

					CommonSettings.DbRepository.SaveObj(m_CIncidentObject);
					transaction.Commit();
				}
				m_CIncidentNoteFrame.ClearContent();
				m_CIncidentNoteFrame.AddView(new TELRIRIXLabel(m_CIncidentObject.note));
				m_CIncidentNoteFrame.AddSeparator();
			};
		}


		private void ShowAddressInBrowser(bool isWorkAddress = false)
		{
			// Auswahl der zubenuztenden Adressse, Alternativ wenn keine Baustellenadrese vorhanden dann Kundenadresse beutzen
			if (isWorkAddress)
			{
				// For the work address, nothing opens unless both the delivery relation and its
				// sub-address are set.
				if (m_CIncidentObject.delivery_address_rel_id != null && m_CIncidentObject.delivery_address_rel_id.sub_address_id != null)
				{
					DeviceActions.OpenAddressInBrowser(m_CIncidentObject.delivery_address_rel_id.sub_address_id);
				}
			}
			else
			{
				DeviceActions.OpenAddressInBrowser(m_CIncidentObject.customer_id.address_id);
			}
		}

		private void ShowAppointmentDone()
		{
			// Passes RenderAppointmentInfoFrame as a callback so the frame is redrawn after the
			// helper finishes.
			AppointmentHelper.ShowAppointmentDone(this, m_SchedulerAppointment, RenderAppointmentInfoFrame);
		}

		private void ShowUsePhotoMask()
		{
			var page = new CameraProvider(m_CIncidentObject, -1);
			// callback we dont need to do anything
			PushPage(page);
		}

		private void ShowShedulerMask()
		{
			var page = new CIncidentSchedulerPage(m_CIncidentObject);
			PushPage(page);
		}

		private void ShowSchedulerTaskMask()
		{
			var page = new SchedulerTaskPage(m_CIncidentObject, null);
			PushPage(page);
		}

		private void ShowChatMask()
		{
			var page = new ConversationPage(m_CIncidentObject);
			PushPage(page);
		}

		private void ShowAnnexMask()
		{
			var page = new AnnexListPage(m_CIncidentObject);
			PushPage(page);
		}

		#region List Layout Helper
		/// <summary>
		/// Titles are numbered downward from the total, so three entries read "3 - ...", "2 - ...",
		/// "1 - ..." in repository order. The status text is "done" only for CLOSED entries.
		/// </summary>
		private StackLayout[] GetTimeFlowLayout()
		{
			List<StackLayout> layouts = new List<StackLayout>();
			var list_Data = TimeFlowRepository.GetObjects(m_CIncidentObject);

			int count = list_Data.Count();

			foreach (time_flow data in list_Data)
			{
				bool closed_state = false;
				if (data.closed_state == ClosedStateType.CLOSED)
				{
					closed_state = true;
				}


				string title = string.Format("{0} - {1} ({2})", count, data.number, data.create_date.ToDateFormat());
				string authot = closed_state.MergeBoolean(TranslationType.SettlementDone, TranslationType.SettlementNotDone);

				StackLayout layout = DataLayoutProvider.GetHorizontalLayout(title, authot);
				// The record is stored as BindingContext so that the tap handler can read it back
				// from the layout.
				layout.BindingContext = data;
				layout.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						OnTimeFlowTapped(layout, null);
					})
				});
				layouts.Add(layout);

				count--;
			}
			return layouts.ToArray();
		}

		private StackLayout[] GetSOrderLayout()
		{
			List<StackLayout> layouts = new List<StackLayout>();
			var list_Data = SOrderRepository.GetObjects(m_CIncidentObject);

			int count = list_Data.Count();

			foreach (s_order data in list_Data)
			{
				bool closed_state = false;
				if (data.closed_state == ClosedStateType.CLOSED)
				{
					closed_state = true;
				}

				// Every order is expected to have a supplier with an address, because the title
				// reads its name directly.
				string title = string.Format("{0} - {1}", count, data.supplier_id.address_id.name);
				string authot = closed_state.MergeBoolean(TranslationType.SettlementDone, TranslationType.SettlementNotDone);

				StackLayout layout = DataLayoutProvider.GetHorizontalLayout(title, authot);
				layout.BindingContext = data;
				layout.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						OnSOrderTapped(layout, null);
					})
				});

				layouts.Add(layout);

				count--;
			}
			return layouts.ToArray();
		}

		private StackLayout[] GetArticleBookingLayout()
		{
			List<StackLayout> layouts = new List<StackLayout>();
			var list_Data = RepositoryItem.ArticleBooking.GetObjects(m_CIncidentObject);

			int count = list_Data.Count();

			foreach (article_booking data in list_Data)
			{
				bool closed_state = false;
				if (data.closed_state == ClosedStateType.CLOSED)
				{
					closed_state = true;
				}

				// The title shows the name of the booking's source reference, which also opens the
				// edit page on tap.
				string title = string.Format("{0} - {1}", count, data.src_ref_id.name);
				string authot = closed_state.MergeBoolean(TranslationType.SettlementDone, TranslationType.SettlementNotDone);

				StackLayout layout = DataLayoutProvider.GetHorizontalLayout(title, authot);
				layout.BindingContext = data;
				layout.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						OnArticleBookingTapped(layout, null);
					})
				});
				layouts.Add(layout);

				count--;
			}
			return layouts.ToArray();
		}

		private StackLayout[] GetOsmLayout()
		{
			List<StackLayout> layouts = new List<StackLayout>();
			// The count starts at 0, so an empty result returns an empty array; otherwise it
			// counts down like the other lists.
			var osm_list = OsmRepository.FindCIncidentOsm(m_CIncidentObject);

			int count = 0;

			// Load Osm List
			if (osm_list.Any())
			{
				count = osm_list.Count();
				foreach (osm osmObject in osm_list)
				{
					// Each osm entry is expected to have an execution date, which .Value reads.
					string title = string.Format("{0} - {1} ({2})", count, osmObject.sheet_number, osmObject.execution_date.Value.DateTime.ToDateFormat());
					// An entry counts as done when it has a customer signature.
					string state = osmObject.signature_customer.MergeBoolean(TranslationType.SettlementDone, TranslationType.SettlementNotDone);

					StackLayout layout = DataLayoutProvider.GetHorizontalLayout(title, state);
					layout.BindingContext = osmObject;
					layout.GestureRecognizers.Add(new TapGestureRecognizer()
					{
						Command = new Command(() =>
						{
							OnOsmListTapped(layout);
						})
					});

					layouts.Add(layout);

					count--;
				}
			}
			return layouts.ToArray();
		}

		/// <summary>
		/// Adds a header line with the service object's number and name, then one line per device
		/// with its name and ident number. When the object has no devices, the cleared frame stays
		/// empty.
		/// </summary>
		private void RenderServiceObjectData()
		{
			if (m_CIncidentObject.service_object_id == null)
			{
				return;
			}
			m_ServiceObjectList.ClearContent();

			var service_object_devices = RepositoryItem.ServiceObjectDevice.GetAllServiceObjectDevice(m_CIncidentObject.service_object_id);
			if (service_object_devices.Any())
			{
				m_ServiceObjectList.AddLabelLine("Anlage", m_CIncidentObject.service_object_id?.number + " " + m_CIncidentObject.service_object_id?.name);
				foreach (service_object_device serviceObjectDevice in service_object_devices)
				{
					m_ServiceObjectList.AddLabelLine(serviceObjectDevice.name, serviceObjectDevice.ident_number);
				}
				m_ServiceObjectList.AddSeparator();
			}
		}

		/// <summary>
		/// Lists every address relation of the customer's address that has a sub-address. The text
		/// is "name name2 name3\nstreet\nzip city", with the relation type name added as a first
		/// line when rel_type_helper is set. The frame starts collapsed.
		/// </summary>
		private void RenderAddressData()
		{
			m_AddressData.ClearContent();

			foreach (address_rel address_rel in RepositoryItem.AddressRel.GetAddressRels(m_CIncidentObject.customer_id.address_id))
			{
				address address = address_rel.sub_address_id;
				if (address != null)
				{
					string data = string.Format("{0} {1} {2}\n{3}\n{4} {5}", address.name, address.name2, address.name3, address.street, address.zipcode, address.city);

					if (!string.IsNullOrEmpty(address_rel.rel_type_helper))
					{
						data = address_rel.rel_type_helper_name + "\n" + data;
					}
					m_AddressData.AddItem(data, "control_edit_color.png", false);
				}
			}
			m_AddressData.HideFrameContent();
		}

		private void RenderContactData()
		{
			// Without a customer address there are no contacts to list, and the frame is left
			// untouched.
			if (m_CIncidentObject.customer_id.address_id == null)
			{
				return;
			}
			m_ContactData.ClearContent();

			var contact_objects = AddressContactRepository.GetAllContactsList(m_CIncidentObject.customer_id.address_id);

			foreach (address_contact addressContact in contact_objects)
			{
				string image = HelperClass.GetContactTypeImageName(addressContact.type);
				// Builds three lines: the contact data, the linked address name and the note.
				string data = string.Format("{0}\n{1}\n{2}", addressContact.data, addressContact.address_id?.name, addressContact.note);
				// Trim removes outer blank lines when the last parts are empty; for example
				// "mail\nName\n" becomes "mail\nName". Tapping an item hands the contact to
				// DeviceActions.
				StackLayout layout = m_ContactData.AddItem(data.Trim(), image, true);
				layout.BindingContext = addressContact;
				layout.GestureRecognizers.Add(new TapGestureRecognizer()
				{
					Command = new Command(() =>
					{
						DeviceActions.OpenAddressContact(addressContact);
					})
				});
			}
			m_ContactData.HideFrameContent();
		}
		#endregion

		#region Override
		protected override void OnAppearing()
		{
			// The footer is rebuilt before the base handler runs, so the shared tracker frame is
			// in place when the page shows.
			RenderPageFooterLayout();
			base.OnAppearing();
		}


		protected override void OnDisappearing()
		{
			// The running tracker is stopped only when the navigation stack holds exactly two
			// pages and the tracker is showing and running; in any other case it keeps running.
			if (Navigation.NavigationStack.Count == 2
			    && CommonSettings.AutoTimeFrame != null
			    && CommonSettings.AutoTimeFrame.TimeTrackingObj != null
			    && CommonSettings.AutoTimeFrame.IsShowing
			    && CommonSettings.AutoTimeFrame.TimeTrackingObj.IsRunning == true)
			{
				// Timer im Hintergrund stoppen
				CommonSettings.AutoTimeFrame.DoStopButtonClicked();
			}
			base.OnDisappearing();
		}
		#endregion

		#region Tapped

		/// <summary>
		/// Opens the booking detail for the time flow's own incident. The callback flag rebuilds
		/// the list when it is true.
		/// </summary>
		void OnTimeFlowTapped(object sender, ItemTappedEventArgs e)
		{
			StackLayout layout = (StackLayout)sender;
			if (layout != null)
			{
				time_flow timeFlow = (time_flow)layout.BindingContext;
				if (timeFlow != null)
				{
					var page = new CIncidentBookingDetailPage(timeFlow.c_incident_id, timeFlow, m_SchedulerAppointment);
					page.OnPageClose = (isDeleted) =>
					{
						if (isDeleted) RenderTimeFlowObjects();
					};
					PushPage(page);
				}
			}
		}

		void OnSOrderTapped(object sender, EventArgs args)
		{
			StackLayout layout = (StackLayout)sender;
			if (layout != null)
			{
				s_order sOrderObj = (s_order)layout.BindingContext;
				if (sOrderObj != null)
				{
					// Reopens the existing order with its supplier, so the supplier selection step
					// is skipped.
					var page = new SOrderPage(m_CIncidentObject, sOrderObj.supplier_id, sOrderObj);
					page.OnPageClose = (isDeleted) =>
					{
						if (isDeleted) RenderSOrderObjects();
					};

					PushPage(page);
				}
			}
		}

		void OnArticleBookingTapped(object sender, EventArgs args)
		{
			StackLayout layout = (StackLayout)sender;
			if (layout != null)
			{
				article_booking articlebookingObj = (article_booking)layout.BindingContext;
				if (articlebookingObj != null)
				{
					var page = new ArticleBookingPage(m_CIncidentObject, articlebookingObj.src_ref_id, articlebookingObj);
					page.OnPageClose = (isDeleted) =>
					{
						if (isDeleted) RenderStocktakeObjects();
					};
					PushPage(page);
				}
			}
		}

		private void OnOsmListTapped(StackLayout layoutObject)
		{
			osm selected_Obj = (osm)layoutObject.BindingContext;
			if (selected_Obj != null)
			{
				// Opens the entry through the incident it references rather than this page's
				// incident field.
				var page = new OsmWithoutTimeFlowPage(selected_Obj.c_incident_id, selected_Obj);
				page.OnPageClose = (isDeleted) =>
				{
					if (isDeleted) RenderOsmObjects();
				};

				PushPage(page);
			}
		}
		#endregion

		/// <summary>
		/// Works in two ways. If the customer has no address relations, the user can create a new
		/// address in a dialog after confirming. Otherwise, after confirming, the user picks one of
		/// the customer's relations, filtered to project delivery types. In both cases the result
		/// becomes the incident's delivery address and the address frames are redrawn.
		/// </summary>
		private async void ChangeDeliveryAddressRel()
		{
			var deliveryAddressRelList = RepositoryItem.AddressRel.GetCustomerAddressRel(m_CIncidentObject.customer_id);

			if (!deliveryAddressRelList.Any())
			{
				if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.InformationText),
				    TranslationManager.GetTranslation(TranslationType.CIncidentNewDeliveryAddress),
				    TranslationManager.GetTranslation(TranslationType.JaText),
				    TranslationManager.GetTranslation(TranslationType.NeinText)))
				{
					return;
				}

				DeliveryAddressDialog dialog = new DeliveryAddressDialog(m_CIncidentObject.customer_id, false);
				await Navigation.PushPopupAsync(dialog);

				dialog.DoGetAddressObj = (addrObj, addrRelObj) =>
				{
					RealmTableRepository dbRepo = CommonSettings.DbRepository;

					using (ITableTransaction transaction = dbRepo.BeginWrite())
					{
						// The address, its relation, each of its contacts and the updated incident
						// are all saved in one transaction, so Commit stores them together.
						dbRepo.SaveObj(addrObj);
						dbRepo.SaveObj(addrRelObj);
						foreach (var contact in addrObj.address_contact_list)
						{
							dbRepo.SaveObj(contact);
						}
						m_CIncidentObject.delivery_address_rel_id = addrRelObj;
						dbRepo.SaveObj(m_CIncidentObject);
						transaction.Commit();

						// Redraws into the two-frame mode now that a delivery address is set.
						RenderAddressLayout();
					}
				};
			}
			else
			{
				if (!await DisplayAlert(TranslationManager.GetTranslation(TranslationType.QuestionText),
				    TranslationManager.GetTranslation(TranslationType.CIncidentNewDeliveryAddressRel),
				    TranslationManager.GetTranslation(TranslationType.JaText),
				    TranslationManager.GetTranslation(TranslationType.NeinText)))
				{
					return;
				}

				var select_page = new SelectListPage<address_rel>(TranslationManager.GetTranslation(TranslationType.CIncidentAddressText), RepositoryItem.AddressRel, AddressRelTemplate.GetTemplate(false), false, false, false,
					new SearchContext<address_rel>()
					{
						AdditionalObj = m_CIncidentObject.customer_id,
						Filters = new AddressRelFilterContext()
						{
							IsPrjDeliveryRelType = true
						},
					});
				PushPage(select_page);

				select_page.PageClose = new Action(() =>
				{
					if (select_page.SelectedObjects.Count > 0)
					{
						WrappedSelection<address_rel> selectedObject = select_page.SelectedObjects.First();
						address_rel selected_Obj = selectedObject.Item;
						if (selected_Obj != null)
						{
							using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
							{
								// Only the first selected relation is used; selecting none leaves
								// the incident unchanged.
								m_CIncidentObject.delivery_address_rel_id = selected_Obj;
								CommonSettings.DbRepository.SaveObj(m_CIncidentObject);
								transaction.Commit();
							}
							RenderAddressLayout();
						}
					}
				});
			}
		}

		/// <summary>
		/// Offered only for a managed incident with id 0. After the user confirms, it deletes the
		/// incident through the repository and hides the detail page.
		/// </summary>
		async void OnDeleteClicked()
		{
			if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.DeleteText),
								   TranslationManager.GetTranslation(TranslationType.RecordDeleteMessage),
								   TranslationManager.GetTranslation(TranslationType.JaText),
								   TranslationManager.GetTranslation(TranslationType.NeinText)
												  )
				)
			{
				RepositoryItem.CIncident.DeleteCIncident(m_CIncidentObject);
				CommonSettings.MasterDetailPage.HideDetailPage();
			}
		}
	}
}

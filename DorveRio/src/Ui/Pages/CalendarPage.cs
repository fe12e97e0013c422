/*
 * Shows a month calendar whose days are marked with their appointment counts, and lists the
 * appointments of the selected day below it. The filter frame supplies one repository filter for
 * two jobs: counting per day (AddCalendarSpecialDate, GetSpecialDatePattern, GetAppointmentCount)
 * and listing the selected day (CalendarDateClicked). Calendar events, filter taps, the now button
 * and the save or delete callbacks of NewAppointmentPage all lead back to these two routines.
 * ItemCount is shared state: it is reset and summed while markers are rebuilt, then reported
 * through ItemCountChanged. The constructor must create the calendar and the result frame before
 * RenderPage, because RenderPage reads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using Acr.UserDialogs;
using System.Threading.Tasks;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using XamForms.Controls;
using DorveRio.Ui.Layout;
using Xamarin.Essentials;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages.SchedulerPage;

namespace DorveRio.Ui.Pages
{
	/// <summary>
	/// Page combining a calendar with day markers, a filter frame and a result frame that lists the
	/// appointments of the selected day.
	/// </summary>
	public class CalendarPage : TELRIRIXContentPage
	{
		/// <summary>
		/// Holds the total number of appointments in the marked range; set to zero and summed again
		/// by every AddCalendarSpecialDate call.
		/// </summary>
		public int ItemCount;
		private readonly TELRIRIXCalendar m_CalendarView;
		private readonly TELRIRIXTitleFrame m_DataResult;
		/// <summary>
		/// Always built as a TELRIRIXFilterAppointment, because GetFilter casts it back to that
		/// type.
		/// </summary>
		private TELRIRIXFilterFrame m_Filter;

		public CalendarPage()
		{
			var now = DateTime.Now;

			m_Filter = new TELRIRIXFilterAppointment(true);				

			m_DataResult = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Appointment), "", "")
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand
			};

			m_CalendarView = new TELRIRIXCalendar();
			m_CalendarView.SetMaxYearDate(now, 1);

			// Left and right arrows share one handler, which reads the new month from the event
			// arguments.
			m_CalendarView.DateClicked += CalendarDateClicked;
			m_CalendarView.LeftArrowClicked += OnMonthArrowClicked;
			m_CalendarView.RightArrowClicked += OnMonthArrowClicked;
			m_CalendarView.MonthYearButtonClicked += CalendarMonthClicked;

			RenderTitle(TranslationManager.GetTranslation(TranslationType.Appointment) + " / " + TranslationManager.GetTranslation(TranslationType.Calendar));
			RenderToolbar();
			// Handlers are attached before RenderPage, which already triggers a marker pass and a
			// list pass on the calendar.
			RenderPage();
		}


		/// <summary>
		/// Chooses the target in a fixed order: a linked incident wins over a linked customer, and
		/// both are opened only when EmployeeCompany allows that company.
		/// </summary>
		private void OnResultListViewItemTapped(object sender, ItemTappedEventArgs e)
		{
			var item = (scheduler_appointment)((ListView)sender).SelectedItem;
			if (item == null)
			{
				return;
			}

			if (item.c_incident_id != null)
			{
				if (!EmployeeCompany.IsEmployeeCompany(this, item.c_incident_id.company_id))
				{ return; }
				
				CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<c_incident>(item.c_incident_id, false, item));
				return;
			}

			if (item.customer_id != null)
			{
				if (!EmployeeCompany.IsEmployeeCompany(this, item.customer_id.company_id))
				{ return; }

				CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<customer>(item.customer_id, false, item));
				return;
			}

			// Items with a nonzero id and no linked record stop here; only items with id 0 open
			// the new-appointment page.
			if (item.id != 0) { return; }
			
			var detailPage = new NewAppointmentPage(item);
			this.PushPage(detailPage);

			// The callbacks are set after the page is pushed, and the save callback only redraws
			// the list of the selected day, ignoring errors.
			detailPage.DoSaveStatus = (DateTime) =>
			{
				try
				{
					CalendarDateClicked(null, null);
				}
				catch  { }
			};

			// When the page reports the item as not removed, the item is removed from the local
			// repository inside a write transaction before the list is redrawn; failures go to the
			// error journal.
			detailPage.DoDeleteStatus = (remooved) =>
			{
				try
				{
					if (!remooved && item.c_incident_id == null)
					{
						using (var tr = CommonSettings.DbRepository.BeginWrite())
						{
							CommonSettings.DbRepository.Remove(item);
							tr.Commit();
						}

						CalendarDateClicked(null, null);
					}
				}
				catch (Exception ex)
				{
					SaveErrorJournal.SaveError(ex.Message);
				}
			};
		}

		public override void DisposePage()
		{
		}

		/// <summary>
		/// Computes markers for the calendar's start month and the list for the selected day before
		/// the layout exists; the first ShowFilter call then builds the filter controls.
		/// </summary>
		public override void RenderPage()
		{
			AddCalendarSpecialDate(m_CalendarView.StartDate);
			CalendarDateClicked(m_CalendarView, null);

			ShowFilter();

			// NOW
			var showNoeButton = new TELRIRIXButton
			{
				Text = TranslationManager.GetTranslation(TranslationType.ToNow),
				BackgroundColor = Stylesheet.ActionNormalColor,
				TextColor = Color.White,
			};
			showNoeButton.Clicked += OnNowClic;

			var stack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,							
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White,
				Padding = 10,
				Spacing = 10
			};

			stack.Children.Add(m_CalendarView);
			stack.Children.Add(showNoeButton);
			stack.Children.Add(m_DataResult);

			var pageStack = new StackLayout
			{				
				Padding = 0,
				Spacing = 0
			};

			// The filter sits above a scroll view holding the calendar, the now button and the
			// results, so the filter stays in place while the rest scrolls.
			pageStack.Children.Add(m_Filter);
			pageStack.Children.Add(new ScrollView() { Content = stack });

			Content = pageStack;
		}

		public override void RenderToolbar()
		{		
			// The last argument sets the toolbar position: overview 0, filter 1, new appointment
			// 2.
			ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.RecordsOverView), "control_pencil.png", 
				() => CommonSettings.MasterDetailPage.ShowDetailPage(new RecordOverviewPage()), ToolbarItemOrder.Primary, 0));

			ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.TitleFilter), "control_filter.png",
				()  => ShowFilter(), ToolbarItemOrder.Primary, 1));
						   
			// The add button appears only when both the feature flag and the user permission allow
			// new appointments.
			if (CommonSettings.FeatureManagerInstance.CanNewAppointment && PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.NewAppointment_Std))
			{
				ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.AppointmentNew), "control_toolbar_add.png",
					() => ShowAddNewSchedulerApointment(), ToolbarItemOrder.Primary, 2));
			}
		}

		public Action<int> ItemCountChanged { get; set; }

		/// <summary>
		/// Sets FilterDate on the appointment filter taken from the filter frame;
		/// AddCalendarSpecialDate calls it with no date, so FilterDate is null there.
		/// </summary>
		private ListFilter GetFilter(DateTimeOffset? date = default)
		{
			var filter = ((TELRIRIXFilterAppointment)m_Filter).GetAppointmentFilter();
			filter.FilterDate = date;

			return filter;
		}

		/// <summary>
		/// Unchecks all three filter boxes, then rebuilds markers and the list for the calendar's
		/// start date.
		/// </summary>
		private void ShowAllAppointment()
		{
			m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.UserFilter);
			m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.CIncidentOnly);
			m_Filter.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.UndoneFilter);

			UpdateCalendarView(m_CalendarView.StartDate);
		}

		/// <summary>
		/// The first call adds the filter controls and marks the frame as rendered; every later
		/// call, such as from the toolbar, only toggles visibility.
		/// </summary>
		private void ShowFilter()
		{
			if (!m_Filter.IsRendered)
			{				
				var allDate = m_Filter.AddImage(TELRIRIXFilterFrame.FilterState.All, TranslationManager.GetTranslation(TranslationType.All));
				allDate.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => ShowAllAppointment()) });

				var userResource = m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.UserFilter, TranslationManager.GetTranslation(TranslationType.TitleYourAppointment), true);
				// Each checkbox tap rebuilds markers and the list, so the new filter state reaches
				// both passes.
				userResource.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => UpdateCalendarView(m_CalendarView.StartDate)) });

				var showCIncident = m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.CIncidentOnly, TranslationManager.GetTranslation(TranslationType.OnlyAppointmentWithIncidents), true);
				showCIncident.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => UpdateCalendarView(m_CalendarView.StartDate)) });

				var showUndoneFilter = m_Filter.AddCheckBox(TELRIRIXFilterFrame.FilterState.UndoneFilter, TranslationManager.GetTranslation(TranslationType.YourWorkNotReportedWeek), true);
				showUndoneFilter.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => UpdateCalendarView(m_CalendarView.StartDate)) });

				m_Filter.IsRendered = true;
			}
			else { m_Filter.ShowHide(!m_Filter.IsVisible); }
		}

		/// <summary>
		/// Clears the result frame first, then works inside a loading dialog. With no date given it
		/// falls back to the selected day; with neither, markers are left as they are but the list
		/// pass still runs.
		/// </summary>
		public async void UpdateCalendarView(DateTime? date = null)
		{
			m_DataResult.ClearContent();
			m_DataResult.SetFrameTitle(TranslationManager.GetTranslation(TranslationType.Appointment), "");

			using (UserDialogs.Loading(TranslationType.LoadingData))
			{
				// Waits 50 ms inside the loading dialog before the synchronous repository searches
				// start.
				await Task.Delay(50);

				if (!date.HasValue)
				{
					if (m_CalendarView.SelectedDate.HasValue)
					{
						date = m_CalendarView.SelectedDate.Value;
					}					
				}

				if (date.HasValue)
				{
					AddCalendarSpecialDate(date.Value);
				}

				CalendarDateClicked(m_CalendarView, null);
			}
		}

		/// <summary>
		/// The save callback is attached after the page is shown. It moves the calendar to the
		/// saved date and rebuilds both markers and list, so the new appointment is counted.
		/// </summary>
		private async void ShowAddNewSchedulerApointment()
		{
			var page = new NewAppointmentPage(null);
			await CommonSettings.MasterDetailPage.ShowDetailPage(page);

			page.DoSaveStatus = async date =>
			{
				m_CalendarView.StartDate = date;
				m_CalendarView.SelectedDate = date;

				using (UserDialogs.Loading(TranslationType.LoadingData))
				{
					await Task.Delay(50);
					AddCalendarSpecialDate(date);
					CalendarDateClicked(m_CalendarView, null);
				}
			};
		}

		/// <summary>
		/// Also called with null arguments from a delete callback; jumps to today and rebuilds
		/// markers for the current date and its list.
		/// </summary>
		private async void OnNowClic(object sender, EventArgs args)
		{
			using (UserDialogs.Loading(TranslationType.LoadingData))
			{
				await Task.Delay(50);

				m_CalendarView.StartDate = DateTime.Now;
				m_CalendarView.SelectedDate = DateTime.Now;

				AddCalendarSpecialDate(DateTime.Now.Date);
				CalendarDateClicked(m_CalendarView, null);
			}
		}

		/// <summary>
		/// Unlike the add flow, saving here redraws only the list and leaves markers unchanged; a
		/// delete reported as removed jumps to today.
		/// </summary>
		private async void OnNewAppointmentTapped(scheduler_appointment appItem)
		{
			var page = new NewAppointmentPage(appItem);
			await CommonSettings.MasterDetailPage.ShowDetailPage(page);

			page.DoSaveStatus = async date =>
			{
				m_CalendarView.StartDate = date;
				m_CalendarView.SelectedDate = date;

				using (UserDialogs.Loading(TranslationType.LoadingData))
				{
					await Task.Delay(50);
					CalendarDateClicked(m_CalendarView, null);
				}
			};

			page.DoDeleteStatus = remooved =>
			{
				if (remooved) { OnNowClic(null, null); }
			};
		}

		/// <summary>
		/// Builds the status column: status, start date and time, end date and time, then the total
		/// time. The show_enddate and show_datetime flags hide the optional labels.
		/// </summary>
		private StackLayout GetStatusLayout(scheduler_appointment item)
		{
			var appointmentDate = new TELRIRIXLabel(item.local_start_date, false, false) { HorizontalOptions = LayoutOptions.CenterAndExpand };
			var appointmentDateEnd = new TELRIRIXLabel(item.local_end_date, false, false) { IsVisible = item.show_enddate, HorizontalOptions = LayoutOptions.CenterAndExpand };
			var appointmentStart = new TELRIRIXLabel(item.start_time, false, false) { IsVisible = item.show_datetime, HorizontalOptions = LayoutOptions.CenterAndExpand };
			var appointmentEnd = new TELRIRIXLabel(item.end_time, false, false) { IsVisible = item.show_datetime, HorizontalOptions = LayoutOptions.CenterAndExpand };
			var appointmentSum = new TELRIRIXLabel(item.sum_time, false, false) { VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
			var appointmentStatus = new TELRIRIXLabel(item.appointment_status, true, false) { TextColor = Stylesheet.HeaderLineColor, HorizontalOptions = LayoutOptions.CenterAndExpand };

			var stack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Stylesheet.BackgroundColor,
				Spacing = 0
			};

			stack.Children.Add(appointmentStatus);
			stack.Children.Add(new TELRIRIXEmptyLabel(5));
			stack.Children.Add(appointmentDate);
			stack.Children.Add(appointmentStart);
			stack.Children.Add(new TELRIRIXEmptyLabel(10));
			stack.Children.Add(appointmentDateEnd);
			stack.Children.Add(appointmentEnd);
			stack.Children.Add(new TELRIRIXEmptyLabel(10));
			stack.Children.Add(appointmentSum);

			return stack;
		}


		/// <summary>
		/// Lays out a three-column row: a 20-unit color strip, a status column of
		/// Fontsheet.DefaultStatustWidth minus 20, and a star column for the text. If that width
		/// were 120, the fixed columns would take 20 and 100.
		/// </summary>
		private Grid GetGridLayout(scheduler_appointment item, StackLayout textLayout)
		{
			var statusLayout = GetStatusLayout(item);

			var ressourceColorLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				WidthRequest = 25,
				Spacing = 0,
				Padding = 0,
				BackgroundColor = Color.FromHex(item.background_color)
			};

			ressourceColorLayout.Children.Add(new TELRIRIXLabel(string.Empty, false, false));

			var dataLayout = new Grid();
			dataLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
			dataLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(Fontsheet.DefaultStatustWidth - 20) });
			dataLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			dataLayout.Children.Add(ressourceColorLayout, 0, 0);
			dataLayout.Children.Add(statusLayout, 1, 0);
			dataLayout.Children.Add(textLayout, 2, 0);		

			dataLayout.ColumnSpacing = 0;
			dataLayout.RowSpacing = 10;

			// Tap target precedence: incident page, else customer page (both after the company
			// check), else the new-appointment page for id 0, else the scheduler page for saved
			// items.
			if (item.c_incident_id != null)
			{
				dataLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { if (EmployeeCompany.IsEmployeeCompany(this, item.c_incident_id.company_id)) { CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<c_incident>(item.c_incident_id, false, item)); } }) });				
			}
			else if (item.customer_id != null)
			{
				dataLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { if (EmployeeCompany.IsEmployeeCompany(this, item.customer_id.company_id)) { CommonSettings.MasterDetailPage.ShowDetailPage(PageManager.GetDetailPage<customer>(item.customer_id, false, item)); } }) });								
			}
			else if (item.id == 0)
			{
				dataLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => OnNewAppointmentTapped(item)) });				
			}
			else
			{
				dataLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => CommonSettings.MasterDetailPage.ShowDetailPage(new SchedulerPage.SchedulerAppPage(item))) });				
			}

			return dataLayout;
		}

		/// <summary>
		/// Ignores sender and args, which is why other code calls it with nulls. It rebuilds the
		/// result list purely from the calendar's selected day and the current filter.
		/// </summary>
		private void CalendarDateClicked(object sender, EventArgs args)
		{
			m_DataResult.ClearContent();

			// With no day selected, the list stays empty and the title shows no date.
			if (!m_CalendarView.SelectedDate.HasValue)
			{
				m_DataResult.SetFrameTitle(TranslationManager.GetTranslation(TranslationType.Appointment), "");
				return;
			}
			var date = (DateTimeOffset)m_CalendarView.SelectedDate.Value;

			m_DataResult.SetFrameTitle(TranslationManager.GetTranslation(TranslationType.Appointment), "vom " + date.ToDateFormat());

			// Unlike the marker pass, this search is limited to the selected day through
			// FilterDate.
			var filter = GetFilter(date);

			var list = RepositoryItem.SchedulerAppointment.Search(new SearchContext { Filters = filter });

			foreach (var item in list)
			{
				var status = GetStatusLayout(item);

				var customNumber = new TELRIRIXLabel(item.real_number2, true, true);

				var subject = new TELRIRIXLabel(item.subject, true, true) { TextColor = Stylesheet.HeaderLineColor, HorizontalOptions = LayoutOptions.Center };
				var description = new TELRIRIXLabel(item.description, false, false) { FontAttributes = FontAttributes.Italic };	
				var workLocation = new TELRIRIXLabel(item.service_object_info, false, false) { TextColor = Color.Green, IsVisible = item.service_object_info_visible };

				var topLayout = new StackLayout { BackgroundColor = Stylesheet.BackgroundColor, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 5, 0, 5), Spacing = 0 };
				topLayout.Children.Add(subject);
				
				var subjectLocation = new TELRIRIXLabel(item.location, true, false);
				var addressTitle = new TELRIRIXLabel(item.customer_id?.address_id.name, false, false) { IsVisible = false };
				var addressStreet = new TELRIRIXLabel(item.work_address_id?.street, true, false) { TextColor = Color.Green };
				var addressCity = new TELRIRIXLabel(item.work_address_id?.full_city, true, false) { TextColor = Color.Green };
				
				var resourceName = new TELRIRIXLabel(item.resource_name, false, false) { TextColor = Stylesheet.HeaderLineColor, VerticalOptions = LayoutOptions.EndAndExpand };

				var btnLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,					
					Spacing = 15,
					Children =
					{
						new StackLayout
						{
							Spacing = 0 ,
							Children =
							{
								new TELRIRIXLabel(item.customer_id?.address_id.street, false, false),
								new TELRIRIXLabel(item.real_customer_id?.address_id.full_city, false, false)
							}
						},
						new StackLayout
						{
							Spacing = 0,
							Children =
							{
								addressStreet,
								addressCity
							}
						}
					}
				};

				var dataStack = new StackLayout
				{
					Padding = new Thickness(5, 0),
					Spacing = 0,
					Children =
					{
						customNumber,
						new TELRIRIXLabel(item.customer_id?.full_name, false, false),
						btnLayout,
						new TELRIRIXEmptyLabel(10),
						subjectLocation,
						description,
						new TELRIRIXEmptyLabel(10),
						workLocation,
						new TELRIRIXEmptyLabel(10),
						resourceName
					}
				};

				var dataLayout = GetGridLayout(item, dataStack);
				// Each appointment becomes its subject bar stacked on its grid row, followed by a
				// separator line.
				m_DataResult.AddViews(new View[] { new StackLayout { Spacing = 0 , Children =
				{
						topLayout,
						dataLayout
						}
						} });
				m_DataResult.AddViews(new View[] { DataLayoutProvider.GetLineSeperator() });
			}
		}

		/// <summary>
		/// Reacts only in month view. It keeps the old selected day of month and moves it to the
		/// clicked month by building and parsing a Year.Month.Day string.
		/// </summary>
		private void CalendarMonthClicked(object sender, EventArgs args)
		{
			if (m_CalendarView.CalendarViewType == DateTypeEnum.Month)
			{
				var btn = sender as CalendarButton;
				try
				{
					if (btn != null)
					{
						var selectedMonth = btn.Date.Value;
						AddCalendarSpecialDate(selectedMonth);

						var oldDate = m_CalendarView.SelectedDate.Value;
						var newDate = selectedMonth.Year.ToString() + "." + selectedMonth.Month.ToString() + "." + oldDate.Day.ToString();

						// Parsing uses the current culture; an impossible day, such as day 31 in a
						// 30-day month, fails and clears the list instead of selecting a date.
						if (DateTime.TryParse(newDate, out DateTime result))
						{
							m_CalendarView.SelectedDate = result;
							CalendarDateClicked(m_CalendarView, null);
						}
						else
						{
							m_DataResult.ClearContent();
							m_DataResult.SetFrameTitle(TranslationManager.GetTranslation(TranslationType.Appointment), "");
						}
					}
				}
				catch { }
		   }
        }

		/// <summary>
		/// Runs one repository search for a single day, so a marker pass performs one search per
		/// day in its range.
		/// </summary>
		private int GetAppointmentCount(DateTime date)
		{
			var filter = GetFilter(date);
			var newFilter = (AppointmentFilterContext)filter;

			return RepositoryItem.SchedulerAppointment.Search(new SearchContext { Filters = newFilter }).Count();
		}

		/// <summary>
		/// Rebuilds every day marker and ItemCount for the grid around the given date; errors are
		/// written to the error journal and leave ItemCount as reset.
		/// </summary>
		private void AddCalendarSpecialDate(DateTime date)
		{
			try
			{
				if(m_CalendarView.SpecialDates != null) { m_CalendarView.SpecialDates.Clear(); }
				ItemCount = 0;

				var filter = GetFilter();
				var specialItems = RepositoryItem.SchedulerAppointment.Search(new SearchContext { Filters = filter });

				// If CalendarStartDate returns day S, the 42-cell grid runs from S to S+41; the
				// margins widen the range to S-6 through S+46.
				var start_of_month = m_CalendarView.CalendarStartDate(date);
				var end_of_month = start_of_month.AddDays(41);
				start_of_month = start_of_month.AddDays(-6);
				end_of_month = end_of_month.AddDays(5);

				var specialDateList = specialItems.Where(a => a.end_date >= start_of_month.Date && a.start_date <= end_of_month.Date ).ToList();

				var specialDates = new List<SpecialDate>();
				var fontSize = (float)Fontsheet.GetFontSize(FontSizeType.Caption);
				var currentDate = start_of_month;

				var i = 0;
				// Visits each day from start_of_month in turn, adding a marker only for days with
				// at least one appointment.
				while (currentDate >= start_of_month && currentDate <= end_of_month)
				{
					currentDate = start_of_month.AddDays(i);
					var dynSpDate = GetSpecialDatePattern(currentDate, fontSize, start_of_month, end_of_month);
					if (dynSpDate != null) { specialDates.Add(dynSpDate); }

					i++;
				}

				// The whole list is replaced and a change event is raised, so the calendar redraws
				// the markers.
				m_CalendarView.SpecialDates = specialDates;	
				m_CalendarView.RaiseSpecialDatesChanged();

				// Reports the new total to any subscriber after each successful rebuild.
				ItemCountChanged?.Invoke(ItemCount);
			}
			catch (Exception ex)
			{
				SaveErrorJournal.SaveError($"Fehler: AddCalendarSpecialDate {ex.Message}");
			}
		}

		/// <summary>
		/// Returns null for days without appointments. Otherwise it returns a selectable marker
		/// whose pattern shows the count, so three appointments give the text 3. Only days inside
		/// the given range add to ItemCount.
		/// </summary>
		private SpecialDate GetSpecialDatePattern(DateTime spDate, float fontSize, DateTime startOfWeekMonth, DateTime endOfWeekMonth)
		{
			SpecialDate dspDate = null;
			var count = GetAppointmentCount(spDate);
			if (count > 0)
			{
				var description = $"{count}";
				dspDate = new SpecialDate(spDate)
				{
					BackgroundPattern = new BackgroundPattern(1)
					{
						Pattern = new List<Pattern> { m_CalendarView.GetDatePatternItem(description, fontSize) },
					}
				};

				dspDate.Selectable = true;
				
				if (spDate >= startOfWeekMonth && spDate <= endOfWeekMonth) { ItemCount += count; }
			}

			return dspDate;
		}

		/// <summary>
		/// Waits 10 ms, then selects the first date reported by the arrow and runs
		/// UpdateCalendarView for it without awaiting it.
		/// </summary>
		private async void OnMonthArrowClicked(object sender, DateTimeEventArgs args)
		{
			await Task.Delay(10);

			var startDate = args.DateTime;
			m_CalendarView.SelectedDate = startDate;
			UpdateCalendarView(startDate);
		}

	}
}

/*
 * Builds a page listing the records returned by the repositories' NewOrModified and
 * ObjectsToPushSync calls: time flows, orders, article bookings, osm records and stocktakes. Each
 * kind gets its own header frame, and a frame is added only when its query returns at least one
 * item. Every line gets a tap gesture that pushes the matching detail page for that record. The
 * whole layout is rebuilt each time the page appears, so coming back from a detail page shows the
 * current set.
 */
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Pages.OsmPage;
using DorveRio.Ui.Pages.Stock;
using DorveRio.Ui.Pages.Tile;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.EvaluationPage
{
	public class OpenRecordPage : TELRIRIXContentPage
	{
		/// <summary>
		/// The constructor only sets the title; the content is built later, in OnAppearing.
		/// </summary>
		public OpenRecordPage()
		{
			RenderTitle(TranslationManager.GetTranslation(TranslationType.OpenRecords));
			RenderToolbar();
		}

		public override void DisposePage()
		{
		}

		public override void RenderPage()
		{
			var contentLayout = new StackLayout();
			contentLayout.Padding = new Thickness(5, 0);
			contentLayout.Children.Add(new TELRIRIXLabel("Erfasste Daten (Offen)", true, true)
			{
				TextColor = Stylesheet.HeaderLineColor,
			});
			{
				// Each section sits in its own block, so every section can reuse the names header
				// and line.
				var timeFlows = TimeFlowRepository.NewOrModified();
				if (timeFlows.Any())
				{
					var header = new TELRIRIXHeaderControlFrame("A/M");
					var fallback = TranslationManager.GetTranslation(TranslationType.Time);
					// A time flow with an incident opens the incident booking page for that
					// record, while one without an incident opens the employee list page, which is
					// not given the record.
					foreach (time_flow item in timeFlows)
					{
						if (item.c_incident_id != null)
						{
							// Like the order and booking sections, an incident without a customer
							// leaves the customer lines empty.
							var line = header.AddLine(string.Empty, item.number + "\n" + item.c_incident_id.customer_id?.full_name + "\n" + item.c_incident_id.customer_id?.number);
							// The foreach variable is fresh on each pass, so each tap command
							// captures its own item and opens that record rather than the last
							// one.
							line.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() => PushPage(new CIncidentBookingDetailPage(item.c_incident_id, item, null))),
							});
						}
						else
						{
							// For a time flow numbered 12 that has an end date, the title is the
							// translated time label, then ": 12", a line break, the start date, "
							// - " and the end date. Without an end date, it stops after the start
							// date.
							var title = $"{fallback}: {item.number}\n{item.start_date.ToDateFormat()}";
							if (item.end_date.HasValue)
								title += $" - {item.end_date?.ToDateFormat()}";
							var line = header.AddLine(string.Empty, title);
							line.GestureRecognizers.Add(new TapGestureRecognizer()
							{
								Command = new Command(() => PushPage(new TimeFlowEmployeeListPage())),
							});
						}
					}
					header.ShowFrameContent();
					contentLayout.Children.Add(header);
				}
			}
			{
				var orders = SOrderRepository.ObjectsToPushSync();
				if (orders.Any())
				{
					var header = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Orders));
					foreach (s_order item in orders)
					{
						var line = header.AddLine(string.Empty, item.commission_c_incident_id?.customer_id?.full_name + "\n" + item.commission_c_incident_id?.number);
						line.GestureRecognizers.Add(new TapGestureRecognizer
						{
							Command = new Command(() => PushPage(new SOrderPage(item.commission_c_incident_id, item.supplier_id, item))),
						});
					}
					header.ShowFrameContent();
					contentLayout.Children.Add(header);
				}
			}
			{
				var bookings = RepositoryItem.ArticleBooking.ObjectsToPushSync();
				if (bookings.Any())
				{
					var header = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.ArticleBooking));
					foreach (article_booking item in bookings)
					{
						var line = header.AddLine(string.Empty, item.parent_id?.customer_id?.full_name + "\n" + item.parent_id?.number);
						line.GestureRecognizers.Add(new TapGestureRecognizer
						{
							Command = new Command(() => PushPage(new ArticleBookingPage(item.parent_id, item.src_ref_id, item))),
						});
					}
					header.ShowFrameContent();
					contentLayout.Children.Add(header);
				}
			}
			{
				var osms = OsmRepository.ObjectsToPushSync();
				if (osms.Any())
				{
					var header = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.osm));
					foreach (osm item in osms)
					{
						// A missing execution date adds nothing before the space, so the line then
						// starts with a space and the address name.
						var line = header.AddLine(string.Empty, item.execution_date?.ToDateFormat() + " " + item.c_incident_id.customer_id?.address_id.full_name);
						line.GestureRecognizers.Add(new TapGestureRecognizer
						{
							Command = new Command(() => PushPage(new OsmWithoutTimeFlowPage(item.c_incident_id, item))),
						});
					}
					header.ShowFrameContent();
					contentLayout.Children.Add(header);
				}
			}
			{
				var stocktakes = StocktakeRepository.ObjectsToPushSync();
				if (stocktakes.Any())
				{
					var header = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.Stocktake));
					foreach (stocktake item in stocktakes)
					{
						var line = header.AddLine(string.Empty, item.start_date.ToDateFormat() + " " + item.stock_id?.name);
						line.GestureRecognizers.Add(new TapGestureRecognizer
						{
							Command = new Command(() => PushPage(new StocktakePage(item.stock_id, item))),
						});
					}
					header.ShowFrameContent();
					contentLayout.Children.Add(header);
				}
			}
			// The count includes the heading label added first, so a count of one means no section
			// had any records.
			if (contentLayout.Children.Count <= 1)
			{
				contentLayout.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.RecordNotFound), false, false));
			}
			// Assigning a new ScrollView replaces any layout from an earlier render, so sections
			// are never duplicated.
			Content = new ScrollView()
			{
				Content = contentLayout,
			};
		}

		public override void RenderTitle(string title)
		{
			Title = title;
		}

		public override void RenderToolbar()
		{
		}

		/// <summary>
		/// Rebuilding here after the base call makes every return to this page query the
		/// repositories again.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			RenderPage();
		}
	}
}

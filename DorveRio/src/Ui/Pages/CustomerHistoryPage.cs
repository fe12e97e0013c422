using System;
using System.Linq;
namespace DorveRio.Ui.Pages
{
	using DorveRio.BaseObjects.Translation;
	using DorveRio.Common;
	using DorveRio.Do;
	using DorveRio.Repositories;
	using DorveRio.Ui.Component;
	using DorveRio.Ui.Extensions;

	using Xamarin.Forms;
	public class CustomerHistoryPage : TELRIRIXContentPage
	{
		private customer m_CustomerObject;
		public CustomerHistoryPage(customer customerObj)
		{
			m_CustomerObject = customerObj;
			RenderTitle(TranslationManager.GetTranslation(TranslationType.Overview));
			RenderToolbar();
			RenderPage();
		}
		public override void DisposePage()
		{
		}
		public override void RenderPage()
		{
			StackLayout parent = new StackLayout()
			{
				Padding = new Thickness(5,0)
			};
			// One titled frame is built per closed incident of this customer.
			var enumerable = RepositoryItem.CIncident.AllClosedByCustomer(m_CustomerObject);
			if (enumerable.Any<c_incident>())
			{
				foreach (c_incident current in enumerable)
				{
					TELRIRIXTitleFrame component = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Incidents), string.Empty, "");
					TELRIRIXLabel item = new TELRIRIXLabel(current.show_number + " - vom: " + current.create_date.ToDateFormat(),false,false);
					item.TextColor = Color.Black;
					string str = "";
					if (!string.IsNullOrEmpty(current.subject))
					{
						str = current.subject;
					}
					if (!string.IsNullOrEmpty(current.closed_state))
					{
						// The line break is added only when a subject precedes the closed state,
						// so the text never starts with an empty line.
						if (!string.IsNullOrEmpty(current.subject))
						{
							str = str + "\n";
						}
						str = str + TranslationManager.GetTranslation(TranslationType.Closed) + ": " + current.closed_state;
					}
					TELRIRIXLabel item2 = new TELRIRIXLabel(str, false,false);
					component.AddViews(new View[]
					{
						item,
						item2
					});
					// Quotes are listed in blue and orders in green under their incident, each
					// with its state appended when present.
					foreach (c_offer current2 in COfferRepository.GetIncidentCOffer(current))
					{
						str = string.Format("{0} : {1} vom {2}", new object[]
						{
							TranslationManager.GetTranslation(TranslationType.Quote),
							current2.number,
							current2.create_date.ToDateFormat()
						});
						if (!string.IsNullOrEmpty(current2.state_helper))
						{
							str = str + " - " + current2.state_helper;
						}
						TELRIRIXLabel item3 = new TELRIRIXLabel(str,true,false);
						item3.TextColor = Color.Blue;
						component.AddViews(new View[]
						{
							item3
						});
					}
					foreach (c_order current3 in COrderRepository.GetIncidentCOrder(current))
					{
						str = string.Format("{0} : {1} vom {2}", new object[]
						{
							TranslationManager.GetTranslation(TranslationType.Order),
							current3.number,
							current3.create_date.ToDateFormat()
						});
						if (!string.IsNullOrEmpty(current3.state_helper))
						{
							str = str + " - " + current3.state_helper;
						}
						TELRIRIXLabel item4 = new TELRIRIXLabel(str, true, false);
						item4.TextColor = Color.Green;
						component.AddViews(new View[]
						{
							item4
						});
					}
					component.AddSeparator();
					// The tap opens the incident of this iteration; the foreach variable is fresh
					// per pass, so each frame keeps its own incident.
					component.GestureRecognizers.Add(new TapGestureRecognizer
					{
						Command = new Command(delegate ()
						{
							PushPage(new CIncidentPage(current, null, null));
						})
					});
					parent.Children.Add(component);
				}
				
			}
			// Also covers the case where the query returns nothing, showing the empty-list text
			// instead of a blank page.
			if (parent.Children.Count <= 0)
			{
				parent.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.EmptyList), false,false));
			}
			Content = new ScrollView
			{
				Content = parent
			};
		}
		public override void RenderToolbar()
		{
		}
		public override void RenderTitle(string title)
		{
			Title = title;
		}
	}
}

/*
 * Lists the existing measurement records (osm) and opens the measurement page for a new or
 * existing one. The list is rebuilt in OnAppearing, so it is fresh each time the page comes back
 * into view. New records start from an incident picked in a SelectListPage, and that incident must
 * have at least one BoqPos entry.
 */
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.OsmPage
{
    public class OsmListPage : TELRIRIXContentPage
    {
        TELRIRIXHeaderChildFrame m_OsmFrameList;

        public OsmListPage()
        {
            m_OsmFrameList = new TELRIRIXHeaderChildFrame(TranslationManager.GetTranslation(TranslationType.Osm));

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Osm));
            RenderToolbar();
            RenderPage();
        }

        #region Methods override Page
        public override void DisposePage()
        {
            m_OsmFrameList = null;
        }

        public override void RenderPage()
        {
            // RenderPage only wires the add button and the scroll container; the list items
            // themselves are added by RenderOsmList.
            m_OsmFrameList.AddButtonLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { OnAddOsm(); })
            });

            StackLayout content = new StackLayout
            {
                Padding = 5,
                Spacing = 10,
                Children = { m_OsmFrameList }
            };

            Content = new ScrollView { Content = content };
        }

        public override void RenderToolbar() { }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }

        #endregion

        void OnAddOsm()
        {
            // The picker offers only active incidents and opens its own page; the result is read
            // when it closes.
            SelectListPage<c_incident> select_page = new SelectListPage<c_incident>(TranslationManager.GetTranslation(TranslationType.CincidentTitleList),
                                                                                  RepositoryItem.CIncident,
                                                                                  CIncidentTemplate.GetTemplate(true, false),
                                                                                  false, false, false,
                                                                                  new SearchContext<c_incident> { Filters = new CIncidentFilterContext { IsActiv = true } });

            PushPage(select_page);

            // Only the first selected incident is used.
            select_page.PageClose = new System.Action(() =>
            {
                if(select_page.SelectedObjects.Count > 0)
                {
                    c_incident cl = select_page.SelectedObjects.First().Item;

                    if(cl != null)
                    {
                        // Without any BoqPos entries for the incident, an error alert is shown and
                        // no measurement page opens.
                        if (!RepositoryItem.BoqPos.GetBoqPosList(cl).Any())
                        {
                            DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error),
                                         TranslationManager.GetTranslation(TranslationType.NoBoqPosFound),
                                         TranslationManager.GetTranslation(TranslationType.Ok));
                            return;
                        }

                        // Passing only the incident opens the page for a new measurement record.
                        OsmWithoutTimeFlowPage osmFormTwoframeObj = new OsmWithoutTimeFlowPage(cl);
                        PushPage(osmFormTwoframeObj);
                    }
                }
            });
        }

        void RenderOsmList()
        {
            // Clearing first keeps repeated OnAppearing calls from stacking up duplicate rows.
            m_OsmFrameList.ClearContent();

            var osmList = OsmRepository.FindOsm();
            // Entries are numbered downward from the total: with 3 records, the rows read 3, 2 and
            // 1 in list order.
            int itemCount = osmList.Count();

            foreach (var obj in osmList)
            {
                // The row text is "number - date incident-number customer-name"; the date part is
                // empty when execution_date has no value.
                string value = string.Format("{0} - {1} {2} {3}",
                                            itemCount,
                                            obj.execution_date.HasValue ? obj.execution_date.Value.ToDateFormat() : string.Empty,
                                            obj.c_incident_id.number,
                                            obj.c_incident_id.customer_id.address_id.full_name);

                // The second text is chosen by signature_customer from the two signature
                // translation types.
                string addValue = Utils.MergeBoolean(obj.signature_customer, TranslationType.CustomerSignaturePresent, TranslationType.CustomerSignatureMissing);

                StackLayout layout = DataLayoutProvider.GetHorizontalLayout(value, addValue);

                m_OsmFrameList.AddItems(false, layout);

                itemCount--;

                // The record is stored as the row's BindingContext so the tap handler can read it
                // back.
                layout.BindingContext = obj;
                layout.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => { OnOsmListTapped(layout); }) });
            }

            m_OsmFrameList.ShowFrameContent();
        }

        private void OnOsmListTapped(StackLayout layoutObject)
        {
            osm osmObj = (osm)layoutObject.BindingContext;
            if (osmObj != null)
            {
                // Passing the existing record along with its incident opens it for editing.
                OsmWithoutTimeFlowPage osmFormTwoframeObj = new OsmWithoutTimeFlowPage(osmObj.c_incident_id, osmObj);
                PushPage(osmFormTwoframeObj);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RenderOsmList();
        }
    }
}

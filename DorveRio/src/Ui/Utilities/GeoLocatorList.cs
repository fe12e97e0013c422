/*
 * Lists the stored device GPS records and lets the user delete them, one by tapping a row or all
 * at once from the toolbar. Each row binds to the record's fields through the FieldName of the
 * UserDeviceGps descriptors and shows them as caption and value pairs in three rows under a top
 * label. Deletions go through CommonSettings.DbRepository inside a write transaction that is
 * committed before the block ends. The constructor builds the list and then calls RenderToolbar
 * and RenderPage itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using DorveRio.Ui.Extensions;
using DorveRio.Common;

using DorveRio.Objects;
using DorveRio.Do;

using DorveRio.Repositories;

using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Utilities
{
    public class GeoLocatorList : TELRIRIXContentPage
    {
        /// <summary>
        /// Created once in the constructor and placed on the page by RenderPage, which must run
        /// after it is set.
        /// </summary>
        ListView m_ListView;

        public GeoLocatorList()
        {
            // RecycleElement reuses cells while scrolling, so each cell must take its values from
            // bindings, as the template below does.
            m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorColor = Stylesheet.SeperatorColor,
                HasUnevenRows = true,
                InputTransparent = false,
                IsGroupingEnabled = false
            };

            m_ListView.ItemTemplate = new DataTemplate(() =>
            {
                var time_label = new TELRIRIXLabel("", false, false);
                // The top label is bound to the Id field, not to a time.
                time_label.SetBinding(Label.TextProperty, UserDeviceGps.Id.FieldName);

                var timestamp_label = new TELRIRIXLabel("", false, false);
                timestamp_label.SetBinding(Label.TextProperty, UserDeviceGps.TimeStampString.FieldName);

                var latitude_label = new TELRIRIXLabel("", false, false);
                latitude_label.SetBinding(Label.TextProperty, UserDeviceGps.Latitude.FieldName);
                var longitude_label = new TELRIRIXLabel("", false, false);
                longitude_label.SetBinding(Label.TextProperty, UserDeviceGps.Longitude.FieldName);

                var altitude_label = new TELRIRIXLabel("", false, false);
                altitude_label.SetBinding(Label.TextProperty, UserDeviceGps.Altitude.FieldName);
                var accuracy_label = new TELRIRIXLabel("", false, false);
                accuracy_label.SetBinding(Label.TextProperty, UserDeviceGps.Accuracy.FieldName);

                var heading_label = new TELRIRIXLabel("", false, false);
                heading_label.SetBinding(Label.TextProperty, UserDeviceGps.Heading.FieldName);

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Spacing = 0f,
                        Children =
                        {
                            time_label,

                            DataLayoutProvider.CreateHorizontalLayout
                            ( new TELRIRIXLabel("Zeit", false, false),
                              timestamp_label,
                              new TELRIRIXLabel("Latitude", false, false),
                              latitude_label
                            ),

                            DataLayoutProvider.CreateHorizontalLayout
                            ( new TELRIRIXLabel("Longitude", false, false),
                              longitude_label,
                              new TELRIRIXLabel("Altitude", false, false),
                              altitude_label
                            ),

                            DataLayoutProvider.CreateHorizontalLayout
                            ( new TELRIRIXLabel("Accuracy", false, false),
                              accuracy_label,
                              new TELRIRIXLabel("Heading", false, false),
                              heading_label
                            )
                                                
                        }
                    }
                };

            });

            // The source is the repository's query for all records, assigned once here; neither
            // delete handler reassigns it.
            m_ListView.ItemsSource = UserDeviceGpsRepository.All();

            // Tapping a row deletes that record at once, with no confirmation.
            m_ListView.ItemTapped += OnItemTabbed;



            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Empty: the page keeps its references when it is disposed.
        /// </summary>
        public override void DisposePage()
        {

        }

        public override void RenderPage()
        {
            var main_layout = new StackLayout
            {
                Spacing = 1d,
                Padding = 5d,
                Children =
                {
                    m_ListView
                }
            };

            Content = main_layout;
        }

        public override void RenderToolbar()
        {
            // The caption is fixed text and not translated; priority 1 is the only toolbar item
            // this page adds.
            ToolbarItems.Add(new ToolbarItem("Delete All", "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        protected virtual void OnItemTabbed(object sender, ItemTappedEventArgs e)
        {
            // SelectedItem holds the tapped row; the cast relies on every item being a
            // user_device_gps, as the source query yields.
            user_device_gps gps_data = (user_device_gps)((ListView)sender).SelectedItem;
            // The removal is committed inside the same using block that opened the write.
            using (var transaction = CommonSettings.DbRepository.BeginWrite())
            {
                
                CommonSettings.DbRepository.Remove(gps_data);

                transaction.Commit();
            }
        }

        async void OnDeleteButtonClicked()
        {
            IQueryable<user_device_gps> user_device_liste = UserDeviceGpsRepository.All();

            // With no records the button does nothing, not even the confirmation prompt.
            if (user_device_liste.Any())
            {
                // Deletion goes ahead only when the user picks the Yes button.
                if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Hint), TranslationManager.GetTranslation(TranslationType.ShowDeleteAllGpsData), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No)))
                {
                    // One transaction covers every removal, so all records are committed together
                    // by the single Commit.
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (user_device_gps _gps_data in user_device_liste)
                        {
                            CommonSettings.DbRepository.Remove(_gps_data);
                        }

                        transaction.Commit();
                    }
                }
            }
        }
    }
}

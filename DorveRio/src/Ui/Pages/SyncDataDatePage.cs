/*
 * Lists every sync_data record from the database repository as a grid row holding its name, its
 * formatted last-fetch time and a delete image, below a header row. RenderPage builds the grid and
 * a shared label style, then reads the records. Each delete image carries its record as
 * BindingContext, which DeleteSyncObject reads to remove the record inside a write transaction
 * before taking the image off the grid. DisposePage only clears the grid and style references,
 * which RenderPage creates again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.Repository;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
namespace DorveRio.Ui.Pages
{
    public class SyncDataDatePage : TELRIRIXContentPage
    {
        private Grid m_GridView;
        private Style m_DisplayStyle;
        public SyncDataDatePage()
        {
            // The title is left empty here, and RenderTitle below sets it directly.
            RenderTitle(string.Empty);
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_GridView = null;
            m_DisplayStyle = null;
        }

        public override void RenderPage()
        {
            // The dark background shows through the 1.0 spacing between the light cells, so the
            // gaps read as grid lines.
            m_GridView = new Grid() {
                
                BackgroundColor = Color.FromHex("#404040"),
                ColumnSpacing = 1.0,
                RowSpacing = 1.0
            };

            // Weights of 1:2:1 give the date column half the width. On a 400-unit-wide grid,
            // before spacing, that is 100, 200 and 100.
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) }); //Name Column
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2.0, GridUnitType.Star) }); //Date Column
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) }); //Delete Column

            // The header row has a fixed height of 34, while the record rows added below are 45
            // each.
            m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(34) }); //Header Row


            // The style targets TELRIRIXLabel, so it applies to the header and name labels. The
            // entry and image set their own background and height.
            m_DisplayStyle = new Style(typeof(TELRIRIXLabel))
            {
                Setters = {
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#eeeeee") },
                        new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small,typeof(Label))},
                        new Setter { Property = VisualElement.HeightRequestProperty, Value = Common.Fontsheet.DefaultComponentHeight },
                    }
            };

            // Only columns 0 and 1 get headers, so the delete column's header cell stays empty and
            // shows the grid background.
            m_GridView.Children.Add(new TELRIRIXLabel("Name",true,false) {
                Style = m_DisplayStyle, 
                VerticalTextAlignment = TextAlignment.Center, 
                HorizontalTextAlignment = TextAlignment.Center
            },0,0);

            m_GridView.Children.Add(new TELRIRIXLabel("Value", true, false)
            {
                Style = m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            }, 1, 0);

            //Load Sync Data from DB

            foreach (var syncdata in Common.CommonSettings.DbRepository.All<Do.sync_data>())
            {
                // This gives day.month.year - hours:minutes:seconds on a 24-hour clock. The quoted
                // separators stay as written under any culture.
                var rowDateString = syncdata.last_fetch.ToString("dd'.'MM'.'yyyy '-' HH':'mm':'ss");
                var lblName = new TELRIRIXLabel(syncdata.name,false,false) { Style = m_DisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
                var entDate = new TELRIRIXEntry {
                    Text = rowDateString,
                    BackgroundColor = Color.FromHex("#eeeeee"),
                    HeightRequest = Common.Fontsheet.DefaultComponentHeight,
                    HorizontalTextAlignment = TextAlignment.Center,
                };
                var del_btn = new Image{ Source = ImageSource.FromFile("control_delete_red.png"),
                    BackgroundColor = Color.FromHex("#eeeeee"),
                    HeightRequest = Common.Fontsheet.DefaultImgHeight,
                    WidthRequest = Common.Fontsheet.DefaultImgWidth,

                };
                // The record is stored on the image so that the tap handler can tell which row to
                // delete.
                del_btn.BindingContext = syncdata;
                // del_btn is declared inside the loop, so each lambda captures its own row's
                // image. The event args are passed as null.
                del_btn.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(()=>DeleteSyncObject(del_btn,null)) });

                m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(45, GridUnitType.Absolute) });
                // The new row is the last one, so the header stays at index 0 and the first record
                // lands in row 1.
                int idx = m_GridView.RowDefinitions.Count - 1;
                m_GridView.Children.Add(lblName, 0, idx);
                m_GridView.Children.Add(entDate, 1, idx);
                m_GridView.Children.Add(del_btn, 2, idx);
            }


            

            Content = new ScrollView()
            {
                Content = m_GridView
            };
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        public override void RenderToolbar()
        {
            
        }

        private void DeleteSyncObject(object sender, EventArgs args)
        {
            var btmImage = ((Image)sender);
            if (btmImage != null)
            {
                // The cast relies on RenderPage having set the image's BindingContext to its
                // sync_data record.
                var syncdata = (Do.sync_data)btmImage.BindingContext;

                var repository = Common.CommonSettings.DbRepository;
                // Removal runs inside a write transaction. If Remove throws, Commit is skipped and
                // the using block still disposes the transaction.
                using (var transaction = repository.BeginWrite())
                {
                    repository.Remove(syncdata);
                    transaction.Commit();
                }

                
            }
            m_GridView.Children.Remove(btmImage);
        }

    }
}

/*
 * Builds a table of measurement positions: one header row, then one row per osm_pos with position
 * number, quantity, unit, and room plus short text. Column widths and row heights are chosen per
 * platform before any row is added. If OnRowClicked is assigned before GetGrid is called, tapping
 * any cell of a row calls it with that row's position-number label. The same applies to the row's
 * edit icon when the list is open. That label's BindingContext carries the osm_pos.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.OsmPage
{
    /// <summary>
    /// Aufmaß - OsmGridList Apps - OSM3
    /// </summary>
    public class OsmGridList
    {
        /// <summary>
        /// Decides whether the extra edit-icon column is added. It is fixed at construction.
        /// </summary>
        bool m_IsOpen;

        /// <summary>
        /// Read only while GetGrid builds the rows, so assigning it afterwards adds no tap handlers
        /// to a grid already built.
        /// </summary>
        public System.Action<object, System.EventArgs> OnRowClicked;

        public OsmGridList(bool isOpen)
        {
            m_IsOpen = isOpen;
        }

        public TELRIRIXGrid GetGrid(System.Linq.IQueryable<osm_pos> osmPosList)
        {
            // By default the position column is 150 wide and the quantity and unit columns are 75.
            // On UWP only the data rows grow, to 70. On phones the columns shrink: 120 for the
            // position column and 60 for the others.
            var widthSize = 75.0;
            var heightSize = 60.0;

            if (CommonSettings.IsUWP)
            {
                heightSize = 70.0;
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                widthSize = 60.0;
            }

            var grid = new TELRIRIXGrid();
            // The header row keeps height 60 on every platform; only data rows use heightSize.
            grid.AddRow(60);

            grid.AddHeaderColValue(0, TranslationManager.GetTranslation(TranslationType.BoqPos), widthSize * 2, GridUnitType.Absolute);
            grid.AddHeaderColValue(1, TranslationManager.GetTranslation(TranslationType.Quantity), widthSize, GridUnitType.Absolute);
            grid.AddHeaderColValue(2, TranslationManager.GetTranslation(TranslationType.Unit), widthSize, GridUnitType.Absolute);
            // Star column with weight 2, so it takes whatever width the absolute columns leave.
            grid.AddHeaderColValue(3, TranslationManager.GetTranslation(TranslationType.Room) + "/" + TranslationManager.GetTranslation(TranslationType.Description), 2, GridUnitType.Star);
            if (m_IsOpen)
            {
                // Empty header; the column is just the edit icon's width plus 2.
                grid.AddHeaderColValue(4, "",
                     Fontsheet.DefaultImgWidth + 2, GridUnitType.Absolute
                    );
            }

            string quantity;
            foreach (var osm_pos in osmPosList)
            {
                var posArticleUnit = BoqPosUnitText.GetBoqPosArticleUnit(osm_pos.boq_pos_id);
                grid.AddRow(heightSize);

                var pos_nr_label = grid.AddRowColValue(0, osm_pos.boq_pos_id.pos_number, "control_osm.png", TextAlignment.Center);
                // The osm_pos is stored on this label so a click handler can recover the position
                // from the label alone.
                pos_nr_label.BindingContext = osm_pos;

                quantity = BoqPosUnitText.GetStringPosQuantity(osm_pos);
                var quantity_label = grid.AddRowColValue(1, quantity, "", TextAlignment.End);
                var unit_label = grid.AddRowColValue(2, posArticleUnit, "", TextAlignment.Start);
                // Room name and position short text share one cell on two lines.
                var room_label = grid.AddRowColValue(3, osm_pos.osm_room_id.name + "\n" + osm_pos.boq_pos_id.short_rich_text_id, "", TextAlignment.Start);

                // Handlers are attached only if a callback is set at build time.
                if (OnRowClicked != null)
                {
                    pos_nr_label.GestureRecognizers.Add(
                        new TapGestureRecognizer()
                        {
                            Command = new Command(() =>
                            {
                                // Every cell's handler passes pos_nr_label rather than the tapped
                                // view, so the receiver always finds the osm_pos in its
                                // BindingContext. The event args are null.
                                OnRowClicked(pos_nr_label, null);
                            })
                        }
                    );

                    quantity_label.GestureRecognizers.Add(
                        new TapGestureRecognizer()
                        {
                            Command = new Command(() =>
                            {
                                OnRowClicked(pos_nr_label, null);
                            })
                        }
                    );

                    unit_label.GestureRecognizers.Add(
                        new TapGestureRecognizer()
                        {
                            Command = new Command(() =>
                            {
                                OnRowClicked(pos_nr_label, null);
                            })
                        }
                    );

                    room_label.GestureRecognizers.Add(
                        new TapGestureRecognizer()
                        {
                            Command = new Command(() =>
                            {
                                OnRowClicked(pos_nr_label, null);
                            })
                        }
                    );

                    // This check is nested inside the OnRowClicked check. Without a handler no
                    // edit icon is drawn, even for an open list, although the header column still
                    // exists.
                    if (m_IsOpen)
                    {
                        var imageView = grid.AddImageRowColValue(4, "control_edit_color.png");
                        imageView.GestureRecognizers.Add(
                            new TapGestureRecognizer()
                            {
                                Command = new Command(() =>
                                {
                                    OnRowClicked(pos_nr_label, null);
                                })
                            }
                        );
                    }
                }
            }

            return grid;
        }
    }
}

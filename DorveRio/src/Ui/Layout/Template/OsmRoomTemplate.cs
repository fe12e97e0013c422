/*
 * Provides two cell templates for rooms, each showing a name label whose text colour comes from a
 * bound colour field. GetOsmRoomTemplate binds through an "Item." wrapper, while
 * GetOsmRoomListTemplate binds directly to the room object. Callers must pick the one that matches
 * what their list items are, and GetTemplate only hands out the wrapper version.
 */
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Common;
using DorveRio.Objects;

namespace DorveRio.Ui.Layout.Template
{
    public static class OsmRoomTemplate
    {
        public static DataTemplate GetTemplate(bool isMultiSelectable=false)
        {
            // When multi-selection is requested, no template is returned, so callers must cope
            // with null.
            if (isMultiSelectable)
            {
                return null;
            }
            return GetOsmRoomTemplate;
        }
        
        public static DataTemplate GetOsmRoomTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel subject = new TELRIRIXLabel("");
            subject.SetBinding(Label.TextProperty, "Item." + OsmRoom.Name.FieldName); 
            subject.VerticalOptions = LayoutOptions.CenterAndExpand;
            // The text colour comes from the room's own colour field rather than a fixed style.
            subject.SetBinding(Label.TextColorProperty, "Item." + OsmRoom.NameTextColor.FieldName);

            ViewCell viewCell = new ViewCell();
            viewCell.View = DataLayoutProvider.CreateHorizontalLayout(subject);
            return viewCell;
        });

        /// <summary>
        /// This template is the same as the one above but bound without the "Item." prefix, for
        /// lists whose items are the rooms themselves.
        /// </summary>
        public static DataTemplate GetOsmRoomListTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel subject = new TELRIRIXLabel("");
            subject.SetBinding(Label.TextProperty, OsmRoom.Name.FieldName); 
            subject.VerticalOptions = LayoutOptions.CenterAndExpand;
            subject.SetBinding(Label.TextColorProperty, OsmRoom.NameTextColor.FieldName);

            ViewCell viewCell = new ViewCell();
            viewCell.View = DataLayoutProvider.CreateHorizontalLayout(subject);
            return viewCell;
        });
    }
}

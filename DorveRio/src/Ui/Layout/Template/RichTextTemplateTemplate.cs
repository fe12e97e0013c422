/*
 * Supplies one cell template that shows a rich text template's name above its id, in a vertical
 * stack with 10 units between them. Both bindings go through the "Item." prefix, so the items must
 * wrap the object in an Item property.
 */
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Common;
using DorveRio.Objects;

namespace DorveRio.Ui.Layout.Template
{
    public static class RichTextTemplateTemplate
    {
        /// <summary>
        /// Both parameters are ignored, so every call returns the same template whatever the
        /// selection mode.
        /// </summary>
        public static DataTemplate GetTemplate(bool isMultiSelectable=false, bool isAdditional=false)
        {
            return GetRichTextTemplate;
        }
        
        private static DataTemplate GetRichTextTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel name = new TELRIRIXLabel("");
            name.SetBinding(Label.TextProperty, "Item." + RichTextTemplate.Name.FieldName);
            name.VerticalOptions = LayoutOptions.CenterAndExpand;

            TELRIRIXLabel id = new TELRIRIXLabel("");
            id.SetBinding(Label.TextProperty, "Item." + RichTextTemplate.RichTextId.FieldName);
            id.VerticalOptions = LayoutOptions.CenterAndExpand;

            StackLayout dataStackLayout = new StackLayout
            {
                Spacing = 10,
                Children =
                {
                    name,
                    id
                }
            };

            return new ViewCell
            {
                View = dataStackLayout
            };
        });
    }
}

/*
 * Builds the multi-select row for a BoqPos with its article. The row holds a selection check
 * image, then the position type icon beside a vertical stack of position number, article number,
 * short text and a hidden long text. Every binding is prefixed with Item., so each row's binding
 * context must expose the position as Item.
 */
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;
using Image = Xamarin.Forms.Image;
using Field = DorveRio.Objects.Field;

namespace DorveRio.Ui.Layout.Template
{
  public static class BoqPosArticleTemplate
  {
    /// <summary>
    /// Public field used directly, since the class has no GetTemplate selector; the factory builds
    /// fresh views for every row.
    /// </summary>
    public static DataTemplate GetMultiSelectableBoqPosArticleTemplate = new DataTemplate(() =>
    {
      var multiIcon = new Image
      {
        VerticalOptions = LayoutOptions.Center,
        HeightRequest = Fontsheet.DefaultImgHeight,
        WidthRequest = Fontsheet.DefaultImgWidth
      };
      multiIcon.SetBinding(Image.SourceProperty, "Item." + BoqPos.PosTypeImage.FieldName);

      var numberLbl = new TELRIRIXLabel("", false, false);
      numberLbl.SetBinding(Label.TextProperty, "Item." + BoqPos.PosNumber.FieldName);

      var articleNbrLbl = new TELRIRIXLabel("", true, false);
      // FieldPath chains BoqPos.ArticleId and Article.Number into one nested path, so the label
      // follows the position's article reference to that article's Number.
      articleNbrLbl.SetBinding(Label.TextProperty, "Item." + Field.FieldPropertyInfo.FieldPath(new Field.FieldPropertyInfo[] { BoqPos.ArticleId, Article.Number }));

      var shortTextLbl = new TELRIRIXLabel("", false, false);
      shortTextLbl.SetBinding(Label.TextProperty, "Item." + BoqPos.ShortRichTextId.FieldName);

      var longTextLbl = new TELRIRIXLabel("", false, false);
      longTextLbl.SetBinding(Label.TextProperty, "Item." + BoqPos.LongRichTextId.FieldName);
      // Bound but hidden, so the long text is held by the row without taking any layout space.
      longTextLbl.IsVisible = false;

      var labelLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        Spacing = 5
      };
      labelLayout.Children.Add(multiIcon);
      labelLayout.Children.Add(new StackLayout()
      {
        Spacing = 5,
        Children =
        {
          numberLbl,
          articleNbrLbl,
        shortTextLbl,
        longTextLbl
        }
      });

      var viewCell = new ViewCell();
      // Spacing 15 separates the check image from the content block. No fixed height is requested,
      // so rows grow with their text.
      var viewCellLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        Spacing = 15
      };

      viewCellLayout.Children.Add(DataLayoutProvider.GetSelectCheckImage());
      viewCellLayout.Children.Add(labelLayout);

      viewCell.View = viewCellLayout;
      return viewCell;
    });
  }
}

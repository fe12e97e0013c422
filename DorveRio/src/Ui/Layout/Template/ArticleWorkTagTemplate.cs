/*
 * Supplies list-row templates for article work tags. GetTemplate picks one of two shared
 * DataTemplates, and each builds a horizontal row with a selection check image followed by the
 * tag's number and name. The two templates differ only in their binding paths: the multi-select
 * one reads through an Item property of the row's binding context.
 */
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
  public static class ArticleWorkTagTemplate
  {
    /// <summary>
    /// Multi-select is checked first, so passing both flags yields the multi-select template. The
    /// additional flag alone yields null, and no flags yield the plain template.
    /// </summary>
    public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
    {
      if (isMultiSelectable)
        return ArticleWorkTagTemplate.GetMultiSelectableArticleWorkTagTemplate;

      if (isAdditional)
        return null;

      return ArticleWorkTagTemplate.GetArticleWorkTagTemplate;
    }

    /// <summary>
    /// Built once and shared; the lambda runs for every row the list creates, so each row gets its
    /// own labels and layout.
    /// </summary>
    private static DataTemplate GetArticleWorkTagTemplate = new DataTemplate(() =>
    {
      var numberLbl = new TELRIRIXLabel("", true, false);
      // Binds directly on the row's binding context, which must therefore be the tag object
      // itself.
      numberLbl.SetBinding(Label.TextProperty, ArticleWorkTag.Number.FieldName);
      numberLbl.VerticalOptions = LayoutOptions.CenterAndExpand;

      var nameLbl = new TELRIRIXLabel("", false, false);
      nameLbl.SetBinding(Label.TextProperty, ArticleWorkTag.Name.FieldName);
      nameLbl.VerticalOptions = LayoutOptions.CenterAndExpand;

      var viewCell = new ViewCell();
      // Requests the standard component height from Fontsheet, so rows stay uniform whatever the
      // text length.
      var viewCellLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        HeightRequest = Fontsheet.DefaultComponentHeight
      };

      viewCellLayout.Children.Add(DataLayoutProvider.GetSelectCheckImage());
      viewCellLayout.Children.Add(DataLayoutProvider.CreateHorizontalLayout(new TELRIRIXLabel[] { 
        numberLbl, nameLbl
      }));

      viewCell.View = viewCellLayout;

      return viewCell;
    });

    private static DataTemplate GetMultiSelectableArticleWorkTagTemplate = new DataTemplate(() =>
    {
      var numberLbl = new TELRIRIXLabel("", true, false);
      // The Item. prefix resolves the path one level down: here the binding context is an object
      // exposing the tag as Item, not the tag itself.
      numberLbl.SetBinding(Label.TextProperty, "Item." + ArticleWorkTag.Number.FieldName);
      numberLbl.VerticalOptions = LayoutOptions.CenterAndExpand;

      var nameLbl = new TELRIRIXLabel("", false, false);
      nameLbl.SetBinding(Label.TextProperty, "Item." + ArticleWorkTag.Name.FieldName);
      nameLbl.VerticalOptions = LayoutOptions.CenterAndExpand;

      var viewCell = new ViewCell();
      var viewCellLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        HeightRequest = Fontsheet.DefaultComponentHeight
      };

      viewCellLayout.Children.Add(DataLayoutProvider.GetSelectCheckImage());
      viewCellLayout.Children.Add(DataLayoutProvider.CreateHorizontalLayout(new TELRIRIXLabel[] {
        numberLbl, nameLbl
      }));

      viewCell.View = viewCellLayout;

      return viewCell;
    });
  }
}

/*
 * Provides one shared row template that shows a catalog's name, read through an Item property of
 * the row's binding context, inside the common horizontal layout.
 */
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
  public static class CatalogTemplate
  {
    public static DataTemplate GetTemplate()
    {
      return CatalogTemplate.GetCatalogTemplate;
    }

    private static DataTemplate GetCatalogTemplate = new DataTemplate(() =>
    {
      var numberLbl = new TELRIRIXLabel(string.Empty, false, false);
      // Although named numberLbl, this label shows Catalog.Name.
      numberLbl.SetBinding(Label.TextProperty, "Item." + Catalog.Name.FieldName);
      numberLbl.VerticalOptions = LayoutOptions.CenterAndExpand;

      var viewCell = new ViewCell();
      viewCell.View = DataLayoutProvider.CreateHorizontalLayout(new TELRIRIXLabel[] { 
        numberLbl
      });

      return viewCell;
    });
  }
}

/*
 * Provides a one-label row template for article work text, returned only when neither the
 * multi-select nor the additional flag is set; otherwise GetTemplate gives null.
 */
using DorveRio.Common;
using DorveRio.Ui.Component;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
  public static class ArticleWorkTextTemplate
  {
    public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
    {
      if (isMultiSelectable)
        return null;

      if (isAdditional)
        return null;

      return ArticleWorkTextTemplate.GetArticleWorkTextTemplate;
    }

    private static DataTemplate GetArticleWorkTextTemplate = new DataTemplate(() =>
    {
      // The label carries the height request itself because it is the cell's whole view, with no
      // surrounding layout.
      var nameLbl = new TELRIRIXLabel("", false, false)
      {
        HeightRequest = Fontsheet.DefaultComponentHeight
      };

      var viewCell = new ViewCell()
      {
        View = nameLbl
      };

      return viewCell;
    });
  }
}

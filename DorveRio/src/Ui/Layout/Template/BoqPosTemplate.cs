/*
 * Supplies the plain and multi-select row templates for BoqPos items, chosen through GetTemplate.
 * The plain row binds straight to the position and conveys its type and kind through bound icons
 * and text colour. The multi-select row binds through Item and shows translated captions for the
 * type name and position number instead. Both rows put short text under the number and keep a
 * bound long text hidden.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Objects;
using DorveRio.Ui.Component;
using Xamarin.Forms;
using Image = Xamarin.Forms.Image;

namespace DorveRio.Ui.Layout.Template
{
  public static class BoqPosTemplate
  {
    /// <summary>
    /// Multi-select wins over the additional flag. Passing only isAdditional returns null, and no
    /// flags return the plain template.
    /// </summary>
    public static DataTemplate GetTemplate(bool isMultiSelectable = false, bool isAdditional = false)
    {
      if (isMultiSelectable)
        return BoqPosTemplate.GetMultiSelectableBoqPosTemplate;

      if (isAdditional)
        return null;

      return BoqPosTemplate.GetBoqPosTemplate;
    }

    /// <summary>
    /// Public plain template bound directly to the BoqPos. Besides text, it binds a colour, three
    /// icon sources and one icon's visibility, so a row's look depends entirely on those
    /// properties.
    /// </summary>
    public static DataTemplate GetBoqPosTemplate = new DataTemplate(() =>
    {
      var nbrLbl = new TELRIRIXLabel("", false, false)
      {
        VerticalOptions = LayoutOptions.CenterAndExpand
      };
      nbrLbl.SetBinding(Label.TextProperty, BoqPos.PosNumber.FieldName);
      // The number's text colour is taken from PosTypeFontColor, so positions of different types
      // can be told apart at a glance.
      nbrLbl.SetBinding(Label.TextColorProperty, BoqPos.PosTypeFontColor.FieldName);

      var shortLbl = new TELRIRIXLabel("", false, false);
      shortLbl.SetBinding(Label.TextProperty, BoqPos.ShortRichTextId.FieldName);

      var longLbl = new TELRIRIXLabel("", false, false)
      {
        IsVisible = false
      };
      longLbl.SetBinding(Label.TextProperty, BoqPos.LongRichTextId.FieldName);

      var tagIcon = new Image
      {
        VerticalOptions = LayoutOptions.Center,
        HeightRequest = Fontsheet.DefaultImgHeight,
        WidthRequest = Fontsheet.DefaultImgWidth
      };
      tagIcon.SetBinding(Image.SourceProperty, BoqPos.PosTypeImage.FieldName);

      // EndAndExpand pushes this icon to the far end of the number row, away from the number
      // label.
      var tagNbrIcon = new Image
      {
        HorizontalOptions = LayoutOptions.EndAndExpand,
        HeightRequest = Fontsheet.DefaultImgHeight,
        WidthRequest = Fontsheet.DefaultImgWidth
      };
      tagNbrIcon.SetBinding(Image.SourceProperty, BoqPos.PosNumberTypeImage.FieldName);

      var kindIcon = new Image
      {
        VerticalOptions = LayoutOptions.Center,
        HeightRequest = Fontsheet.DefaultImgHeight,
        WidthRequest = Fontsheet.DefaultImgWidth
      };
      kindIcon.SetBinding(Image.SourceProperty, BoqPos.PosKindImage.FieldName);
      // Visibility is bound as well. When PosKindVisible is false, the icon drops out of the
      // layout and the text block moves left.
      kindIcon.SetBinding(VisualElement.IsVisibleProperty, BoqPos.PosKindVisible.FieldName);

      var numberLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Children = { nbrLbl, tagNbrIcon }
      };
      // Spacing 0 keeps the number row, short text and hidden long text tight together.
      var innerLayout = new StackLayout
      {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Spacing = 0,
        Children = { numberLayout, shortLbl, longLbl }
      };
      var viewCell = new ViewCell();
      // Icons sit left of the text block in this order. Padding and spacing are set instead of a
      // fixed height, so row height follows the content.
      var viewCellLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        Padding = 5,
        Spacing = 10,
        Children = { tagIcon, kindIcon, innerLayout }
      };

      viewCell.View = viewCellLayout;
      return viewCell;
    });


    /// <summary>
    /// The multi-select variant has no icons or colour. It shows captioned lines for the type name
    /// and position number instead, with every path under Item.
    /// </summary>
    private static DataTemplate GetMultiSelectableBoqPosTemplate = new DataTemplate(() =>
    {
      var posTypeName = new TELRIRIXLabel("", false, false);
      posTypeName.SetBinding(Label.TextProperty, "Item." + BoqPos.PosTypeName.FieldName);

      var nbrLbl = new TELRIRIXLabel("", false, false)
      {
        VerticalOptions = LayoutOptions.CenterAndExpand
      };
      nbrLbl.SetBinding(Label.TextProperty, "Item." + BoqPos.PosNumber.FieldName);

      var shortLbl = new TELRIRIXLabel("", false, false);
      shortLbl.SetBinding(Label.TextProperty, "Item." + BoqPos.ShortRichTextId.FieldName);

      var longLbl = new TELRIRIXLabel("", false, false)
      {
        IsVisible = false
      };
      longLbl.SetBinding(Label.TextProperty, "Item." + BoqPos.LongRichTextId.FieldName);

      var innerLayout = new StackLayout()
      {
        Spacing = 0,
        Children =
        {
          DataLayoutProvider.CreateHorizontalLineLayout(new View[]{new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Type), false, false), posTypeName}),
                    DataLayoutProvider.CreateHorizontalLineLayout(new View[]{new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Position), false, false), nbrLbl}),
                    shortLbl,
                    longLbl,
        }
      };

      var viewCell = new ViewCell();
      // This variant requests the standard component height from Fontsheet, unlike the plain row.
      var viewCellLayout = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        HeightRequest = Fontsheet.DefaultComponentHeight
      };

      viewCellLayout.Children.Add(DataLayoutProvider.GetSelectCheckImage());
      viewCellLayout.Children.Add(innerLayout);

      viewCell.View = viewCellLayout;

      return viewCell;
    });
  }
}

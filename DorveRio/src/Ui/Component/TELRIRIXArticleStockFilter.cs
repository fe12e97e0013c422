/*
 * Two header filter components for article lists. TELRIRIXArticleStockFilter holds two check boxes
 * that are built empty in the constructor and get their label text only when a caller adds them
 * through AddCheckBox; the other overrides read or clear them by filter state.
 * ArticleSearchFieldsSelection shows a one-line search-fields row. A tap opens a multi-select list
 * dialog, and saving it rebuilds the SearchFields flags and the row text, then raises
 * OnSearchFieldChanged.
 */
using DorveRio.Common;
using DorveRio.Repositories;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace DorveRio.Ui.Component {

    public class TELRIRIXArticleStockFilter : TELRIRIXFilterFrame {
      private TELRIRIXCheckBox m_CustomNumberBox;
      private TELRIRIXCheckBox m_CustomSearchKeyBox;

      public TELRIRIXArticleStockFilter(bool isVisible) : base(isVisible) {

        m_CustomNumberBox = new TELRIRIXCheckBox(string.Empty);
        m_CustomNumberBox.SetTextColor(Xamarin.Forms.Color.White);

        m_CustomSearchKeyBox = new TELRIRIXCheckBox(string.Empty);
        m_CustomSearchKeyBox.SetTextColor(Xamarin.Forms.Color.White);

        BackgroundColor = Stylesheet.HeaderBackColor;
      }

      /// <summary>
      /// Keeps the two boxes mutually exclusive: when one of them is the sender, the other is
      /// cleared if it is checked. SetChecked toggles, so the IsChecked test is what makes it clear
      /// rather than set.
      /// </summary>
      private void SetBoxTapGesture(object sender) {
        var _box = sender as TELRIRIXCheckBox;
        if (_box != null) {

          if (_box == m_CustomNumberBox) {
            if (m_CustomSearchKeyBox.IsChecked) {
                m_CustomSearchKeyBox.SetChecked();
            }
          }

          if (_box == m_CustomSearchKeyBox) {
            if (m_CustomNumberBox.IsChecked) {
              m_CustomNumberBox.SetChecked();
            }
          }
        }
      }

      /// <summary>
      /// Labels the box for the given state, sets its starting state and appends it to m_Layout. A
      /// true isChecked goes through SetChecked, which toggles the flag and swaps the image. A
      /// false isChecked is written straight to the IsChecked field.
      /// </summary>
      public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false) {

        TELRIRIXCheckBox checkOjb =  null;
        if (state == FilterState.CustomNumber) {
          m_CustomNumberBox.ChangeLabelText(labelText, null);
          if (isChecked) {
            m_CustomNumberBox.SetChecked();
          }
          else {
            m_CustomNumberBox.IsChecked = isChecked;
          }
          checkOjb = m_CustomNumberBox;
        }
        else if (state == FilterState.CustomSearchKey) {
          m_CustomSearchKeyBox.ChangeLabelText(labelText, null);
          if (isChecked) {
            m_CustomSearchKeyBox.SetChecked();
          }
          else {
            m_CustomSearchKeyBox.IsChecked = isChecked;
          }
          checkOjb = m_CustomSearchKeyBox;
        }
        m_Layout.Children.Add(checkOjb);
        return checkOjb;
      }

      /// <summary>
      /// Clears a box only if it is checked, because SetChecked would otherwise toggle it on. Null
      /// and states other than the two custom ones change nothing.
      /// </summary>
      public override void SetBoxUnChecked(FilterState? state) {
        if (state == FilterState.CustomNumber) {
          if (m_CustomNumberBox.IsChecked) {
            m_CustomNumberBox.SetChecked();
          }
        }
        else if (state == FilterState.CustomSearchKey) {
          if (m_CustomSearchKeyBox.IsChecked) {
            m_CustomSearchKeyBox.SetChecked();
          }
        }
      }

      public override bool GetChecked(FilterState state) {

        if (state == FilterState.CustomNumber) {
          return m_CustomNumberBox.IsChecked;
        }
        else if (state == FilterState.CustomSearchKey) {
          return m_CustomSearchKeyBox.IsChecked;
        }
        return false;
      }
    }

    public class ArticleSearchFieldsSelection : TELRIRIXFrame {
        private TELRIRIXRightButtonLayout m_FilterListe;

        public ArticleSearchFields SearchFields;

        /// <summary>
        /// Raised after each save of the dialog, once SearchFields and the row text are updated; it
        /// may be left null.
        /// </summary>
        public System.Action OnSearchFieldChanged;

        public ArticleSearchFieldsSelection(bool isVisible = false) {

          m_FilterListe = new TELRIRIXRightButtonLayout("Suchfelder:", "Alle",true);
          m_FilterListe.SetRightLabelTextItalic();
          m_FilterListe.SetLeftWidthRequest(Fontsheet.DefaultLeftWidth - 100);
          m_FilterListe.GestureRecognizers.Add(new TapGestureRecognizer() {
            Command = new Command(() => {
              ShowSelectFieldList();
            })
          });

          m_FilterListe.BackgroundColor = Stylesheet.BackgroundColor;
          BackgroundColor = Stylesheet.BackgroundColor;
          Content = m_FilterListe;
          Padding = 0;
          IsVisible = isVisible;
        }

        async private void ShowSelectFieldList() {

          var dialog = new Dialog.StringListDialog(new string[]{"Nummer","Suchbegriff","Kurztext","Benutzer-Nummer","Benutzer-Suchbegriff"},false, true, "Suchfeld auswählen");
          await Navigation.PushPopupAsync(dialog, true);

          dialog.SaveClose = () => {
            // Reset before the choices are OR-ed in, so a save replaces the previous selection
            // instead of adding to it.
            SearchFields = ArticleSearchFields.None;
            string labelText = "";
            foreach(var val in dialog.SelectedItems){

              if (val=="Nummer") {
                SearchFields |= ArticleSearchFields.Number;
              }

              if (val=="Suchbegriff") {
                SearchFields |= ArticleSearchFields.SearchKey;
              }

              if (val=="Kurztext") {
                SearchFields |= ArticleSearchFields.RichText1;
              }

              if (val=="Benutzer-Nummer") {
                SearchFields |= ArticleSearchFields.CustomNumber;
              }
              if (val=="Benutzer-Suchbegriff") {
                SearchFields |= ArticleSearchFields.CustomSearchKey;
              }
              // Every selected item is appended with a trailing comma, matched or not. For
              // example, choosing 'Nummer' and 'Kurztext' gives Number | RichText1 and the text
              // 'Nummer,Kurztext,'.
              labelText = labelText + val + ",";
            }

            // No recognised choice means search everything, so SearchFields becomes All and the
            // row shows 'Alle'. Otherwise the last comma is removed, which turns
            // 'Nummer,Kurztext,' into 'Nummer,Kurztext'.
            if (SearchFields == ArticleSearchFields.None) {
              SearchFields = ArticleSearchFields.All;
              labelText = "Alle";
            }
            else {
              labelText = labelText.Remove(labelText.LastIndexOf(','), 1);
            }

            m_FilterListe.SetRightLabelText(labelText);
            if (OnSearchFieldChanged!=null) {
              OnSearchFieldChanged();
            }
          };
       }
    }
}

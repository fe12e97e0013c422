/*
 * Search bar that reports filter text to the DoFilterItemSource callback, which must be assigned
 * before the user interacts, since it is called directly. Typing does not filter; pressing search
 * sends the trimmed text, and clearing the text sends an empty string to show everything.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXSearchBar : SearchBar
    {
        public Action<string> DoFilterItemSource = null;

        public TELRIRIXSearchBar(bool visible)
        {
            FontFamily = Fontsheet.GetFontFamily();
            FontSize = Fontsheet.GetFontSize(FontSizeType.Label);
            Placeholder = TranslationManager.GetTranslation(TranslationType.Search);
            IsVisible = visible;

            SearchButtonPressed += OnSearchButtonPressed;
            TextChanged += OnTextChange;

            Focused += OnFocused;
            Unfocused += OnUnfocused;
        }

        private void OnFocused(object sender, FocusEventArgs e)
        {
            Focus();
            // An empty string becomes null on focus, which the unfocus handler then treats as a
            // cleared search and reports as null.
            if (Text == string.Empty)
                Text = null;
        }

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            Unfocus();
            if (Text == null)
            {
                Text = null;
                DoFilterItemSource(null);
            }
        }

        //if filter button is pressed
        private void OnSearchButtonPressed(object sender, EventArgs e)
        {
            // Null text stays null here rather than becoming an empty string.
            DoFilterItemSource(Text?.Trim());
            IsVisible = true;
        }

        //if textchanged in searchbar
        private void OnTextChange(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Text))
                return;

            //show all items in itemsource
            DoFilterItemSource("");
            IsVisible = true;
        }
    }
}

/*
 * Frame that shows a vertical stack of an optional bold italic title, a fixed-width label and one
 * text entry, and lets callers append further entries and pickers below them. Only the entry made
 * by the constructor is kept in m_TextEntry. GetIntValue and GetTextValue therefore read that
 * first entry and never the ones added later.
 */
namespace DorveRio.Ui.Component.Layout
{
    using global::DorveRio.Common;
    using Xamarin.Forms;

    public class TELRIRIXEntryLabelFrame : TELRIRIXFrame
    {
        protected TELRIRIXEntry m_TextEntry;
        protected StackLayout m_Layout;

        public TELRIRIXEntryLabelFrame(Keyboard keyBoard, string labelText, string entryText = "", string title = "")
        {
            var label = new TELRIRIXLabel { Text = labelText, VerticalOptions = LayoutOptions.Center, WidthRequest = Fontsheet.DefaultLeftWidth };
            this.m_TextEntry = new TELRIRIXEntry { Text = entryText, TextColor = Color.Black, HorizontalOptions = LayoutOptions.FillAndExpand };
            if (string.IsNullOrEmpty(entryText))
                this.m_TextEntry.Placeholder = entryText;
            this.m_TextEntry.Keyboard = keyBoard;
            this.m_Layout = new StackLayout { Orientation = StackOrientation.Vertical };
            // The title line is added only for a non-empty title, so with no title the label is
            // the first child.
            if (!string.IsNullOrEmpty(title))
            {
                var titleLabel = new TELRIRIXLabel(title, isBold: true, isItalic: true);
                titleLabel.TextColor = Stylesheet.HeaderLineColor;
                this.m_Layout.Children.Add(titleLabel);
            }
            this.m_Layout.Children.Add(label);
            this.m_Layout.Children.Add(m_TextEntry);

            this.Padding = new Thickness(20, 20, 10, 0);
            this.Content = m_Layout;
        }

        /// <summary>
        /// Appends an optional caption label and then the entry at the bottom of the stack; an
        /// empty labelText adds the entry alone.
        /// </summary>
        public void AddEntry(TELRIRIXEntry newEntry, string labelText = "")
        {
            if (!string.IsNullOrEmpty(labelText))
                this.m_Layout.Children.Add(new TELRIRIXLabel(labelText));
            this.m_Layout.Children.Add(newEntry);
        }

        public void AddPicker(TELRIRIXPicker newPicker, string labelText = "")
        {
            if (!string.IsNullOrEmpty(labelText))
                this.m_Layout.Children.Add(new TELRIRIXLabel(labelText));
            this.m_Layout.Children.Add(newPicker);
        }

        public int GetIntValue()
        {
            // TryParse leaves 0 for null, empty, non-numeric or out-of-range text: "42" gives 42,
            // "4x" gives 0.
            int val = 0;
            int.TryParse(this.m_TextEntry.Text, out val);
            return val;
        }

        public string GetTextValue()
        {
            return this.m_TextEntry.Text;
        }
    }
}

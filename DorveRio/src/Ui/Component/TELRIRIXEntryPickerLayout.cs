/*
 * Shows a tappable text label that opens a hidden picker and then displays the chosen item, using
 * one color for placeholder text and black for a real selection. The constructor sets the initial
 * color and wires two handlers: a tap on the label focuses the picker, and a change of the
 * picker's index rewrites the label.
 */
using System;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXEntryPickerLayout : StackLayout
    {
        readonly TELRIRIXLabel m_Entry;
        public readonly TELRIRIXPicker Picker;

        public TELRIRIXEntryPickerLayout(string placeholder, string title, bool isPlaceholder = false)
        {
            // A leading space is added here and again when a selection is shown, so both kinds of
            // text line up the same way.
            m_Entry = new TELRIRIXLabel { Text = " " + placeholder };
            // The picker stays hidden and is only opened by focusing it from the label tap.
            Picker = new TELRIRIXPicker("") { Title = title, IsVisible = false };
            SetPlaceholder(isPlaceholder);

            Children.Add(m_Entry);
            Children.Add(Picker);
            m_Entry.GestureRecognizers.Add(
                new TapGestureRecognizer { Command = new Xamarin.Forms.Command(OnEntryFocused) });
            Picker.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        void OnEntryFocused()
        {
            // If the picker is already focused, it is unfocused first so that the following Focus
            // call opens it again.
            Device.BeginInvokeOnMainThread(() =>
                                           {
                                               if (Picker.IsFocused)
                                               {
                                                   Picker.Unfocus();
                                               }

                                               Picker.Focus();
                                           });
        }

        void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means nothing is selected, and the guard stops -1 from being
            // used to index Items.
            string str = Picker.SelectedIndex > -1 ? Picker.Items[Picker.SelectedIndex] : null;

            if (str != null)
            {
                m_Entry.Text = " " + str;
                SetPlaceholder(false);
            }
            else
            {
                // When the selection is cleared, the label shows this literal marker in the
                // placeholder color.
                m_Entry.Text = "<UNFILLED>";
                SetPlaceholder(true);
            }
        }

        /// <summary>
        /// True gives the placeholder color and false gives black; the constructor's isPlaceholder
        /// argument lets the first text be styled as a hint.
        /// </summary>
        public void SetPlaceholder(bool isPlaceholder)
        {
            if (!isPlaceholder)
            {
                m_Entry.TextColor = Color.Black;
            }
            else
            {
                m_Entry.TextColor = Color.FromRgb(158, 158, 158);
            }
        }
    }
}

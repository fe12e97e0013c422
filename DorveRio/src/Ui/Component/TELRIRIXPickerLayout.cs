/*
 * Shows a caption on the left and, on the right, the item chosen in a hidden picker, or a
 * translated default text when nothing is chosen. When built with isWithShowText, tapping the row
 * focuses the picker, and closing the picker refreshes the right label and raises HasSelected.
 * Otherwise the picker is never added to the row, and items and selection change only through the
 * public methods. AddText and SetItemList append items while skipping duplicates, and SetText and
 * SetSelectedIndex select an item and show it.
 */
using System;
using System.Collections.Generic;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Xamarin.Forms;


namespace DorveRio.Ui.Component
{
    public class TELRIRIXPickerLayout : TELRIRIXRightButtonLayout
    {
        public TELRIRIXPicker LayoutPicker;
        public Action HasSelected;

        /// <summary>
        /// The translation is read once, when the instance is created.
        /// </summary>
        string m_DefaulText = TranslationManager.GetTranslation(TranslationType.Choose);

        public TELRIRIXPickerLayout(string leftText, string rightText, bool isWithShowText = true, bool withRightLayout = true)
            : base(leftText, rightText, withRightLayout)
        {
            m_RightLabel.IsVisible = isWithShowText;

            LayoutPicker = new TELRIRIXPicker("");
            LayoutPicker.IsVisible = false;
            LayoutPicker.Title = TranslationManager.GetTranslation(TranslationType.SelectPickerListTitle);

            // The picker is added to the layout, and the tap and unfocus handlers are wired, only
            // in this case.
            if (isWithShowText)
            {
                LayoutPicker.Unfocused += OnLayoutPickerUnfocused;

                var showPickerGesture = new TapGestureRecognizer();
                showPickerGesture.Tapped += ShowPicker;
                GestureRecognizers.Add(showPickerGesture);

                Children.Add(LayoutPicker);
            }

            // No item is selected yet, so the right label starts with the default text.
            UpdateButtonText();
        }

        public void SetText(string sText)
        {
            // IndexOf returns -1 for text that is not in Items, which clears the selection but
            // leaves the label unchanged. For example, with Items {"A","B"}, calling SetText("C")
            // sets the index to -1 and keeps the old label.
            LayoutPicker.SelectedIndex = LayoutPicker.Items.IndexOf(sText);
            if (LayoutPicker.SelectedIndex > -1)
            {
                SetRightLabelText(LayoutPicker.Items[LayoutPicker.SelectedIndex]);
            }
        }

        public void SetSelectedIndex(int index)
        {
            // An index outside 0..Count-1 is ignored, and both the selection and the label stay as
            // they were.
            if ((index > -1) && (index < LayoutPicker.Items.Count))
            {
                LayoutPicker.SelectedIndex = index;
                SetRightLabelText(LayoutPicker.Items[index]);
            }
        }
        protected void LayoutPicker_Focused(object sender, FocusEventArgs e)
        {
        }
        /// <summary>
        /// The label refresh and the callback run on every unfocus, whether or not the selection
        /// changed.
        /// </summary>
        protected void OnLayoutPickerUnfocused(object sender, FocusEventArgs e)
        {
            UpdateButtonText();

            if (HasSelected != null)
            {
                HasSelected();
            }
        }
        protected void UpdateButtonText()
        {
            if (LayoutPicker.SelectedIndex > -1)
            {
                SetRightLabelText(LayoutPicker.Items[LayoutPicker.SelectedIndex]);
            }
            else
            {
                SetRightLabelText(m_DefaulText);
            }
        }

        /// <summary>
        /// Taps are ignored while m_IsEnabled is false, which is set through the base class's
        /// SetToUnEnabled.
        /// </summary>
        void ShowPicker(object sender, EventArgs args)
        {
            if (!m_IsEnabled)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
                                           {
                                               if (LayoutPicker.IsFocused)
                                               {
                                                   LayoutPicker.Unfocus();
                                               }

                                               LayoutPicker.Focus();
                                           });
        }

        /// <summary>
        /// This also changes the selection: an existing item becomes selected, and a new item
        /// clears the selection before it is appended. With Items {"A"}, AddText("A") selects index
        /// 0, and AddText("B") sets -1 and then appends "B" at index 1 without selecting it.
        /// </summary>
        public void AddText(string sText)
        {
            LayoutPicker.SelectedIndex = LayoutPicker.Items.IndexOf(sText);
            if (LayoutPicker.SelectedIndex < 0)
            {
                LayoutPicker.Items.Add(sText);
            }
        }

        public int PickerItemCount()
        {
            return LayoutPicker.Items.Count;
        }

        /// <summary>
        /// The label is refreshed from the picker first, so the result is the selected item or the
        /// default text.
        /// </summary>
        public string GetPickerSelectedText()
        {
            UpdateButtonText();
            return GetRightLabelText();
        }

        /// <summary>
        /// Returns the selected index, or -1 when nothing is selected.
        /// </summary>
        public int GetPickerSelectedIndex()
        {
            if (LayoutPicker.SelectedIndex > -1)
            {
                return LayoutPicker.SelectedIndex;
            }

            return -1;
        }

        /// <summary>
        /// Each element goes through the same lookup as the single AddText, so the selection that
        /// remains comes from the last element.
        /// </summary>
        public void AddText(List<string> sTextList)
        {
            foreach (string sText in sTextList)
            {
                LayoutPicker.SelectedIndex = LayoutPicker.Items.IndexOf(sText);
                if (LayoutPicker.SelectedIndex < 0)
                {
                    LayoutPicker.Items.Add(sText);
                }
            }
        }

        /// <summary>
        /// Items are appended through AddText, and existing items are kept.
        /// </summary>
        public void SetItemList(string[] itemList)
        {
            for (int i = 0; i < itemList.Length; i++)
            {
                AddText(itemList[i]);
            }
        }
    }
}

/*
 * Row that shows one chosen string on the base layout's right label and, when tapped, opens a
 * StringListDialog popup with the collected strings. The choice is kept in SelectedString, and an
 * empty choice shows the translated please-choose text instead. Strings are collected without
 * duplicates, and callers can select by text or by index into that list. HasSelected is raised
 * after each popup selection.
 */
namespace DorveRio.Ui.Component.Layout
{
    using global::DorveRio.BaseObjects.Translation;
    using global::DorveRio.Ui.Dialog;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;

    public class TELRIRIXStringPickerLayout : TELRIRIXRightButtonLayout
    {
        private List<string> m_List;
        private string m_SelectListTitle;
        private string m_DefaulText = TranslationManager.GetTranslation(TranslationType.PleaseChoose);
        public string SelectedString;
        public Action HasSelected;

        public TELRIRIXStringPickerLayout(string leftText, string titleText, bool withRightLayout = true)
            : base(leftText, string.Empty, withRightLayout)
        {
            this.m_List = new List<string>();
            this.SelectedString = string.Empty;
            this.m_SelectListTitle = titleText;
            this.UpdateButtonText();
            var tap = new TapGestureRecognizer();
            tap.Tapped += ShowSelectList;
            GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Only string.Empty triggers the default text; a null SelectedString counts as a value
        /// here and is passed to the label as is.
        /// </summary>
        protected void UpdateButtonText()
        {
            if (this.SelectedString != string.Empty)
                SetRightLabelText(this.SelectedString);
            else
            {
                this.SelectedString = string.Empty;
                SetRightLabelText(this.m_DefaulText);
            }
        }

        /// <summary>
        /// Sets the selection directly, without checking that sText is in the list.
        /// </summary>
        public void SetText(string sText)
        {
            this.SelectedString = sText;
            SetRightLabelText(sText);
        }

        public void AddText(string sText)
        {
            if (this.m_List.IndexOf(sText) < 0)
                this.m_List.Add(sText);
        }

        public string GetSelectedText()
        {
            UpdateButtonText();
            return SelectedString;
        }

        public int FindText(string sText)
        {
            return m_List.IndexOf(sText);
        }

        /// <summary>
        /// Out-of-range indexes are ignored, so the -1 that FindText returns for a missing text
        /// leaves the selection unchanged.
        /// </summary>
        public void SetTextFromIndex(int idx)
        {
            if (idx > -1 && idx < m_List.Count)
                SetText(m_List[idx]);
        }

        /// <summary>
        /// Replaces the list and drops repeats: ["a","b","a"] becomes ["a","b"].
        /// </summary>
        public void AddText(List<string> sTextList)
        {
            this.m_List.Clear();
            foreach (var str in sTextList)
                AddText(str);
        }

        private async void ShowSelectList(object sender, EventArgs e)
        {
            if (!m_IsEnabled)
                return;
            var dialog = new StringListDialog(this.m_List);
            await this.Navigation.PushPopupAsync(dialog);
            dialog.SelectedText = delegate (string txt)
            {
                // A null or empty pick clears both the field and the label to empty, not to the
                // default text, and writes m_RightLabel directly instead of calling
                // SetRightLabelText.
                if (string.IsNullOrEmpty(txt))
                {
                    this.SelectedString = string.Empty;
                    this.m_RightLabel.Text = string.Empty;
                }
                else
                {
                    this.SelectedString = txt;
                    this.m_RightLabel.Text = txt;
                }

                if (HasSelected != null)
                    HasSelected();
            };
        }
    }
}

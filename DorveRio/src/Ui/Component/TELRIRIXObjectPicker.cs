/*
 * Picker for RealmObject items that keeps two parallel lists: ObjectList holds the objects and the
 * inherited Items holds their display strings, matched by index. AddObject appends to both, so the
 * selected index maps to the object at the same position. Selection changes are forwarded to the
 * optional DoNotifySelectedIndexChanged callback.
 */
using System;
using System.Collections.Generic;
using Realms;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXObjectPicker<T> : TELRIRIXPicker where T : RealmObject
    {
        #region delegates
        public Action DoNotifySelectedIndexChanged=null;
        #endregion
        protected List<T> ObjectList;

        #region constructor
        /// <summary>
        /// Passes an empty title to the base so Init alone decides it: the given title, or the
        /// translated SelectedOption text when that is empty.
        /// </summary>
        public TELRIRIXObjectPicker(string sTitle="") : base("")
        {
            ObjectList = new List<T>();
            
            Init(sTitle);
            this.SelectedIndexChanged += TELRIRIXObjectPicker_SelectedIndexChanged;
        }

        private void TELRIRIXObjectPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoNotifySelectedIndexChanged?.Invoke();
        }
        #endregion

        #region publics
        public void Init(string sTitle)
        {
            if(!string.IsNullOrEmpty(sTitle))
            {
                this.Title = sTitle;
            }
            else
            {
                this.Title = TranslationManager.GetTranslation(TranslationType.SelectedOption);

            }
        }

        public void SetSelectedIndex(int iIndex)
        {
            // Indexes at or past the item count, and any index on an empty picker, are ignored.
            if (this.Items.Count > 0 && iIndex < this.Items.Count)
            {
                this.SelectedIndex = iIndex;
            }
        }

        public void SetSelectedText(string sText)
        {
            // IndexOf returns the first match, or -1 when the text is absent, which clears the
            // selection.
            this.SelectedIndex = this.Items.IndexOf(sText);
        }
        public void AddObject(T obj, string sValue)
        {
            this.ObjectList.Add(obj);
            this.Items.Add(sValue);
        }

        public T GetSelectedObject()
        {
            if (this.SelectedIndex > -1 && this.ObjectList.Count > this.SelectedIndex)
            {
                return this.ObjectList[this.SelectedIndex];
            }

            return null;
        }

        public int GetSelectedIndex()
        {
            return this.SelectedIndex;
        }

        public string GetSelectedText()
        {
            if (this.SelectedIndex > -1)
            {
                return this.Items[this.SelectedIndex];
            }
            return string.Empty;
        }

        /// <summary>
        /// Count all Picker items
        /// </summary>
        /// <returns> Int </returns>
        public int PickerItemCount()
        {
            return this.Items.Count;
        }
        #endregion
    }
}

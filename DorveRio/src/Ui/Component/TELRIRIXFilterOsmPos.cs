/*
 * Builds a filter bar with a single check box for the OsmSearchPosNr state, on top of
 * TELRIRIXFilterFrame. Unlike the other filters, it zeroes the frame and layout padding and fixes
 * its height to one component row. It has no context builder, so callers read the box through
 * GetChecked.
 */
using System;

using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.Ui.Utilities;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using DorveRio.Ui.Layout.Template;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXFilterOsmPos : TELRIRIXFilterFrame
    {
        TELRIRIXCheckBox m_PosNrBox;

        public TELRIRIXFilterOsmPos(bool isVisible)
            : base(isVisible)
        {
            m_PosNrBox = new TELRIRIXCheckBox(String.Empty);
            

            m_PosNrBox.SetTextColor(Color.White);
            m_Layout.Padding = 0;
            BackgroundColor = Stylesheet.HeaderBackColor;
            Padding = 0;
            HeightRequest = Fontsheet.DefaultComponentHeight;

        }

        #region Method

        /// <summary>
        /// Only OsmSearchPosNr is accepted; any other state leaves checkedBox null, and SetPadding
        /// throws NullReferenceException.
        /// </summary>
        public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false)
        {
            TELRIRIXCheckBox checkedBox = null;
            if (state == FilterState.OsmSearchPosNr)
            {
                checkedBox = m_PosNrBox;
                m_PosNrBox.ChangeLabelText(labelText);
                m_PosNrBox.IsChecked = isChecked;
            }
                        
            checkedBox.SetPadding(0);
            m_Layout.Children.Add(checkedBox);
            return checkedBox;
        }

        /// <summary>
        /// Only OsmSearchPosNr clears the box; null or any other state does nothing here, unlike
        /// the incident filter, where null clears every box.
        /// </summary>
        public override void SetBoxUnChecked(FilterState? state)
        {
            if (state == FilterState.OsmSearchPosNr)
            {
                if (m_PosNrBox != null)
                {
                    if (m_PosNrBox.IsChecked)
                    {
                        m_PosNrBox.SetChecked();
                    }
                }
            }           
        }

        public override bool GetChecked(FilterState state)
        {
            if (state == FilterState.OsmSearchPosNr)
            {
                return m_PosNrBox.IsChecked;
            }           
            return false;
        }
        #endregion Method

    }
}

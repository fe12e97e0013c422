/*
 * Builds the scheduler-task filter bar with three check boxes: incident-only, customer and undone.
 * AddCheckBox places a box in the base wrapping layout with its label and starting value,
 * GetChecked reads it back, and GetSchedulerTaskFilter turns the three states into a
 * SchedulerTaskContext. That context carries no company, even though the base frame can hold a
 * selected one.
 */
using System;
using Xamarin.Forms;

using DorveRio.Repositories;
using DorveRio.Common;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Layout.Template;
using DorveRio.BaseObjects.Translation;
using static DorveRio.Ui.Component.TELRIRIXFilterFrame;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXFilterSchedulerTask : TELRIRIXFilterFrame
    {
        #region variables
        TELRIRIXCheckBox m_CIncidentBox;
        TELRIRIXCheckBox m_CustomerBox;
        TELRIRIXCheckBox m_UndoneBox;
        #endregion variables

        #region Constructor

        public TELRIRIXFilterSchedulerTask(bool isVisible)
            :base(isVisible)
        {
            m_CIncidentBox = new TELRIRIXCheckBox(String.Empty);
            m_CIncidentBox.SetTextColor(Color.White);
            m_CustomerBox = new TELRIRIXCheckBox(String.Empty);
            m_CustomerBox.SetTextColor(Color.White);
            // Only the undone box gets true as its second constructor argument; AddCheckBox still
            // sets IsChecked explicitly afterwards.
            m_UndoneBox = new TELRIRIXCheckBox(String.Empty, true);
            m_UndoneBox.SetTextColor(Color.White);
            BackgroundColor = Stylesheet.HeaderBackColor;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Handles CIncidentOnly, Customer and UndoneFilter; other states leave checkedBox null,
        /// and SetPadding throws NullReferenceException. Customer is the same enum value the
        /// customer filter uses, but here it maps to this class's own box.
        /// </summary>
        public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false)
        {
            TELRIRIXCheckBox checkedBox = null;
            if(state == FilterState.CIncidentOnly)
            {
                m_CIncidentBox.ChangeLabelText(labelText);
                m_CIncidentBox.IsChecked = isChecked;
                checkedBox = m_CIncidentBox;
            }
            else if(state == FilterState.Customer)
            {
                m_CustomerBox.ChangeLabelText(labelText);
                m_CustomerBox.IsChecked = isChecked;
                checkedBox = m_CustomerBox;
            }
            else if(state == FilterState.UndoneFilter)
            {
                m_UndoneBox.ChangeLabelText(labelText);
                m_UndoneBox.IsChecked = isChecked;
                checkedBox = m_UndoneBox;
            }
            

            checkedBox.SetPadding(0);
            m_Layout.Children.Add(checkedBox);
            return checkedBox;
        }

        /// <summary>
        /// There is no catch-all branch: null or any unhandled state clears nothing, so resetting
        /// all three boxes takes one call per state.
        /// </summary>
        public override void SetBoxUnChecked(FilterState? state)
        {
            if(state == FilterState.CIncidentOnly)
            {
                if(m_CIncidentBox.IsChecked)
                {
                    m_CIncidentBox.SetChecked();
                }
            }
            else if(state == FilterState.Customer)
            {
                if(m_CustomerBox.IsChecked)
                {
                    m_CustomerBox.SetChecked();
                }
            }
            else if(state == FilterState.UndoneFilter)
            {
                if(m_UndoneBox.IsChecked)
                {
                    m_UndoneBox.SetChecked();
                }
            }            

        }

        public override bool GetChecked(FilterState state)
        {
            if(state == FilterState.CIncidentOnly)
            {
                return m_CIncidentBox.IsChecked;
            }
            else if(state == FilterState.Customer)
            {
                return m_CustomerBox.IsChecked;
            }
            else if(state == TELRIRIXFilterFrame.FilterState.UndoneFilter)
            {
                return m_UndoneBox.IsChecked;
            }
            return false;
        }

        /// <summary>
        /// Reads the three boxes at call time; unlike the incident and customer contexts,
        /// CompanyObject is not passed on.
        /// </summary>
        public SchedulerTaskContext GetSchedulerTaskFilter()
        {
            return new SchedulerTaskContext()
            {
                IsCIncident = GetChecked(TELRIRIXFilterFrame.FilterState.CIncidentOnly),
                IsCustomer = GetChecked(TELRIRIXFilterFrame.FilterState.Customer),
                IsUndone = GetChecked(TELRIRIXFilterFrame.FilterState.UndoneFilter),
            };
        }

        #endregion Method
    }

    
}

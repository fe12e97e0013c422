/*
 * Builds the customer filter bar: a TELRIRIXFilterFrame subclass with two check boxes, interested
 * and customer-only, plus static helpers to create, render and reset it. RenderCustomerFilter adds
 * the "all" image and both boxes to the base wrapping layout, wires each tap to a caller action
 * and shows the company box. GetCustomerFilter then reports the two box states and the chosen
 * company as a CustomerFilterContext.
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
    public class TELRIRIXFilterCustomer : TELRIRIXFilterFrame
    {
        #region variables
        /// <summary>
        /// Both boxes are created in the constructor with empty labels and reach the layout only
        /// through AddCheckBox.
        /// </summary>
        TELRIRIXCheckBox m_InterestedBox;
        TELRIRIXCheckBox m_CustomerBox;
        #endregion variables

        #region Constructor

        public TELRIRIXFilterCustomer(bool isVisible = false)
            :base(isVisible)
        {
            m_InterestedBox = new TELRIRIXCheckBox(String.Empty);
            m_CustomerBox = new TELRIRIXCheckBox(String.Empty);

            m_InterestedBox.SetTextColor(Color.White);
            m_CustomerBox.SetTextColor(Color.White);
            BackgroundColor = Stylesheet.HeaderBackColor;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Handles only Interested and Customer; any other state leaves checkedBox null, and
        /// SetPadding throws NullReferenceException. Every call for the same state returns the same
        /// box instance.
        /// </summary>
        public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false)
        {
            TELRIRIXCheckBox checkedBox = null;
            if(state == FilterState.Interested)
            {
                checkedBox = m_InterestedBox;
                m_InterestedBox.ChangeLabelText(labelText);
                m_InterestedBox.IsChecked = isChecked;
            }
            else if(state == FilterState.Customer)
            {
                checkedBox = m_CustomerBox;
                m_CustomerBox.ChangeLabelText(labelText);
                m_CustomerBox.IsChecked = isChecked;
            }
            
            checkedBox.SetPadding(0);
            m_Layout.Children.Add(checkedBox);
            return checkedBox;
        }

        /// <summary>
        /// A specific state clears just its own box; null or any other state, for example
        /// Favourite, clears both. SetChecked is invoked only on a box whose IsChecked is true.
        /// </summary>
        public override void SetBoxUnChecked(FilterState? state)
        {
            if(state == FilterState.Interested)
            {
                if(m_InterestedBox != null)
                {
                    if(m_InterestedBox.IsChecked)
                    {
                        m_InterestedBox.SetChecked();
                    }
                }
            }
            else if(state == FilterState.Customer)
            {
                if(m_CustomerBox != null)
                {
                    if(m_CustomerBox.IsChecked)
                    {
                        m_CustomerBox.SetChecked();
                    }
                }
            }
            else
            {
                if(m_InterestedBox.IsChecked)
                {
                    m_InterestedBox.SetChecked();
                }
                if(m_CustomerBox.IsChecked)
                {
                    m_CustomerBox.SetChecked();
                }
                
            }

        }

        /// <summary>
        /// Any state other than the two handled ones returns false.
        /// </summary>
        public override bool GetChecked(FilterState state)
        {
            if(state == FilterState.Interested)
            {
                return m_InterestedBox.IsChecked;
            }
            else if(state == FilterState.Customer)
            {
                return m_CustomerBox.IsChecked;
            }
            return false;
        }


        #endregion Method

        /// <summary>
        /// Reads both boxes at call time; FilterCompanyObj stays null unless a company was picked
        /// through the base class's company box.
        /// </summary>
        public CustomerFilterContext GetCustomerFilter()
        {
            return new CustomerFilterContext()
            {
                IsInteressent = GetChecked(TELRIRIXFilterFrame.FilterState.Interested),
                IsCustomerOnly = GetChecked(TELRIRIXFilterFrame.FilterState.Customer),
                FilterCompanyObj = CompanyObject
            };
        }
    }

    public static class CustomerFilter
    {
        public static TELRIRIXFilterCustomer GetCCustomerFilter(bool isVisible)
        {
            var filter = new TELRIRIXFilterCustomer(isVisible);
            return filter;
        }

        /// <summary>
        /// Both boxes start unchecked. Each call adds another tap recognizer to the same box
        /// instances, so each action runs once for every call made.
        /// </summary>
        public static void RenderCustomerFilter(TELRIRIXFilterCustomer filterObj, Action ShowAllCustomer, Action ShowInterested, Action ShowCustomerOnly)
        {
            var image = filterObj.AddImage(TELRIRIXFilterFrame.FilterState.All, TranslationManager.GetTranslation(TranslationType.Show_all_cincidents));
            image.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    ShowAllCustomer();
                })
            });
            var checkbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.Interested, TranslationManager.GetTranslation(TranslationType.Interested), false);
            checkbox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    ShowInterested();
                })
            });
            checkbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.Customer, TranslationManager.GetTranslation(TranslationType.Customer_only), false);
            checkbox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    ShowCustomerOnly();
                })
            });

            filterObj.ShowCompanyFilter();
        }

        /// <summary>
        /// Clears Interested, Customer and the selected company, without raising OnCompanySelected
        /// or any of the render actions.
        /// </summary>
        public static void SetUnCheckAllFilter(TELRIRIXFilterFrame filterObj)
        {
            // unset old filters
            filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Interested);
            filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
            filterObj.SetCompanyUnChecked();
        }
    }
}

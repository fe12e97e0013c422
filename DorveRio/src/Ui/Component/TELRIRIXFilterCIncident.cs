/*
 * Builds the incident filter bar: a TELRIRIXFilterFrame subclass with four check boxes (active,
 * mine, new, accepted), plus static helpers that create, render and reset it.
 * CIncidentFilter.GetCIncidentFilter creates the frame. RenderCIncidentFilter then puts the "all"
 * image and the four boxes into the base class's wrapping layout, wires each tap to a
 * caller-supplied action, and finally reveals the company box. The actions take no arguments, so
 * callers read the selection back through GetCIncidentFilter, which turns the box states and the
 * picked company into a CIncidentFilterContext. SetUnCheckAllFilter clears every box and the
 * company.
 */
using System;
using Xamarin.Forms;

using DorveRio.Repositories;
using DorveRio.Common;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Layout.Template;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXFilterCIncident : TELRIRIXFilterFrame
    {
        #region variables

        /// <summary>
        /// The four boxes are created once in the constructor and then reused; AddCheckBox only
        /// relabels a box and puts it into the layout, so a box shows up only after its AddCheckBox
        /// call.
        /// </summary>
        TELRIRIXCheckBox m_ActivCIncidentBox;
        TELRIRIXCheckBox m_MineCIncidentBox;
        TELRIRIXCheckBox m_NewCIncidentBox;
        TELRIRIXCheckBox m_AcceptedBox;

        #endregion variables

        #region Constructor

        public TELRIRIXFilterCIncident(bool isVisible = false)
            :base(isVisible)
        {
            // init
            m_ActivCIncidentBox = new TELRIRIXCheckBox(String.Empty, true);
            m_MineCIncidentBox = new TELRIRIXCheckBox(String.Empty, true);
            m_NewCIncidentBox = new TELRIRIXCheckBox(String.Empty);
            m_AcceptedBox = new TELRIRIXCheckBox(String.Empty);
            
            // Labels start empty here and get their real text in AddCheckBox, so a box that is
            // never added keeps an empty label.
            m_ActivCIncidentBox.SetTextColor(Color.White);
            m_MineCIncidentBox.SetTextColor(Color.White);
            m_NewCIncidentBox.SetTextColor(Color.White);
            m_AcceptedBox.SetTextColor(Color.White);
            BackgroundColor = Stylesheet.HeaderBackColor;
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// Maps the state to its box, sets the label and starting checked value, and appends the
        /// box to m_Layout. Only ActivCIncident, UserFilter, NewCincident and Accepted are handled;
        /// for any other state checkedBox stays null and the SetPadding call throws
        /// NullReferenceException. The returned box is the view that callers attach tap recognizers
        /// to.
        /// </summary>
        public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false)
        {
            TELRIRIXCheckBox checkedBox = null;
            if(state == FilterState.ActivCIncident)
            {
                m_ActivCIncidentBox.ChangeLabelText(labelText);
                m_ActivCIncidentBox.IsChecked = isChecked;
                checkedBox = m_ActivCIncidentBox;
            }
            else if(state == FilterState.UserFilter)
            {
                m_MineCIncidentBox.ChangeLabelText(labelText);
                m_MineCIncidentBox.IsChecked = isChecked;
                checkedBox = m_MineCIncidentBox;
            }
            else if(state == FilterState.NewCincident)
            {
                m_NewCIncidentBox.ChangeLabelText(labelText);
                m_NewCIncidentBox.IsChecked = isChecked;
                checkedBox = m_NewCIncidentBox;
            }
            else if(state == FilterState.Accepted)
            {
                m_AcceptedBox.ChangeLabelText(labelText);
                m_AcceptedBox.IsChecked = isChecked;
                checkedBox = m_AcceptedBox;
            }

            // Children appear in the order of the AddCheckBox calls, so the call order in
            // RenderCIncidentFilter decides the order on screen.
            checkedBox.SetPadding(0);
            m_Layout.Children.Add(checkedBox);
            return checkedBox;
        }

        /// <summary>
        /// A specific state clears only its own box. A null state, or any state other than the four
        /// handled ones (for example All), falls into the last branch and clears all four.
        /// SetChecked is called only on a box that reports IsChecked, so boxes that are already
        /// unchecked are left alone.
        /// </summary>
        public override void SetBoxUnChecked(FilterState? state)
        {
            if(state == FilterState.ActivCIncident)
            {
                if (m_ActivCIncidentBox.IsChecked)
                {
                    m_ActivCIncidentBox.SetChecked();
                }
            }
            else if(state == FilterState.UserFilter)
            {
                if (m_MineCIncidentBox.IsChecked)
                {
                    m_MineCIncidentBox.SetChecked();
                }
            }
            else if (state == FilterState.NewCincident)
            {
                if (m_NewCIncidentBox.IsChecked)
                {
                    m_NewCIncidentBox.SetChecked();
                }
            }
            else if (state == FilterState.Accepted)
            {
                if (m_AcceptedBox.IsChecked)
                {
                    m_AcceptedBox.SetChecked();
                }
            }
            else
            {
                if (m_ActivCIncidentBox != null)
                {
                    if (m_ActivCIncidentBox.IsChecked)
                    {
                        m_ActivCIncidentBox.SetChecked();
                    }
                }
                if (m_MineCIncidentBox != null)
                {
                    if (m_MineCIncidentBox.IsChecked)
                    {
                        m_MineCIncidentBox.SetChecked();
                    }
                 }
               if (m_NewCIncidentBox != null)
               {
                    if (m_NewCIncidentBox.IsChecked)
                    {
                        m_NewCIncidentBox.SetChecked();
                    }
                }
                if (m_AcceptedBox != null)
                {
                    if (m_AcceptedBox.IsChecked)
                    {
                        m_AcceptedBox.SetChecked();
                    }
                }
            }

        }

        /// <summary>
        /// Returns the current IsChecked of the box for the state; any unhandled state, such as All
        /// or Closed, returns false instead of throwing.
        /// </summary>
        public override bool GetChecked(FilterState state)
        {
            if(state == FilterState.ActivCIncident)
            {
                return m_ActivCIncidentBox.IsChecked;
            }
            else if(state == FilterState.UserFilter)
            {
                return m_MineCIncidentBox.IsChecked;
            }
            else if(state == FilterState.NewCincident)
            {
                return m_NewCIncidentBox.IsChecked;
            }
            else if(state == FilterState.Accepted)
            {
                return m_AcceptedBox.IsChecked;
            }
            return false;
        }

        /// <summary>
        /// Takes a snapshot at call time. Each flag reads its box through GetChecked, and
        /// FilterCompanyObj is the base class's CompanyObject, which is null until a company is
        /// picked and becomes null again after SetCompanyUnChecked.
        /// </summary>
        public CIncidentFilterContext GetCIncidentFilter()
        {
            return new CIncidentFilterContext()
            {
                IsActiv = GetChecked(TELRIRIXFilterFrame.FilterState.ActivCIncident),
                WithLoggedUser = GetChecked(TELRIRIXFilterFrame.FilterState.UserFilter),
                IsConfirm = GetChecked(TELRIRIXFilterFrame.FilterState.Accepted),
                IsForNew = GetChecked(TELRIRIXFilterFrame.FilterState.NewCincident),
                FilterCompanyObj = CompanyObject
            };
        }


        #endregion Method
    }

    public static class CIncidentFilter
    {
        public static TELRIRIXFilterCIncident GetCIncidentFilter(bool isVisible)
        {
            var filter = new TELRIRIXFilterCIncident(isVisible);
            return filter;
        }

        /// <summary>
        /// Starting states: Active is checked only when withSelectActivIncident is true, Mine is
        /// always checked, and Accepted and New start unchecked. Each call adds another "all"
        /// image, appends the same box instances again and stacks another tap recognizer on them
        /// and on the company box.
        /// </summary>
        public static void RenderCIncidentFilter(TELRIRIXFilterCIncident filterObj, Action showAllCIncident, Action showActivCIncident, Action showMineCIncident, Action showConfirmCIncident, Action showNewCIncident, bool withSelectActivIncident = false)
        {
            var image = filterObj.AddImage(TELRIRIXFilterFrame.FilterState.All, TranslationManager.GetTranslation(TranslationType.Show_all_cincidents));
            // The tap commands only forward to the caller's action and change no filter state
            // themselves, so the action has to read GetChecked or GetCIncidentFilter to learn what
            // is selected.
            image.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    showAllCIncident();
                })
            });
            var checkbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.ActivCIncident, TranslationManager.GetTranslation(TranslationType.Activ), withSelectActivIncident);
            checkbox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    showActivCIncident();
                })
            });
            checkbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.UserFilter, TranslationManager.GetTranslation(TranslationType.Nor_conf_mine), true);
            checkbox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    showMineCIncident();
                })
            });
            checkbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.Accepted, TranslationManager.GetTranslation(TranslationType.Confirmed));
            checkbox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    showConfirmCIncident();
                })
            });
            checkbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.NewCincident, TranslationManager.GetTranslation(TranslationType.New));
            checkbox.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    showNewCIncident();
                })
            });
            // Makes the company box, which sits below the wrapping layout, visible and hooks its
            // tap to the company picker.
            filterObj.ShowCompanyFilter();
        }

        /// <summary>
        /// Clears the four states one call at a time and then drops the selected company. It calls
        /// neither OnCompanySelected nor any action given to RenderCIncidentFilter. It accepts any
        /// TELRIRIXFilterFrame, and each call follows that subclass's own rules; for example,
        /// TELRIRIXFilterCustomer treats these unknown states as "clear both boxes".
        /// </summary>
        public static void SetUnCheckAllFilter(TELRIRIXFilterFrame filterObj)
        {
            // unset old filters
            filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.ActivCIncident);
            filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.UserFilter);
            filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Accepted);
            filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.NewCincident);
            filterObj.SetCompanyUnChecked();

        }
    }
}

/*
 * Filter popup whose switches depend on the table type T: c_incident gets own, closed and opened
 * switches, scheduler_appointment an own switch, customer the customers and Interesents switches,
 * and article a favourites switch. The constructor shows only the switches that belong to T.
 * Pressing the select button passes their states to the one callback matching T. Any other T shows
 * just the button and invokes nothing.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using System;
using Calnotor.TableObjects;
using Xamarin.Forms;

namespace DorveRio.Ui.Dialog
{
    [Obsolete("Wird aktuell nicht mehr verwendet")]
    public class FilterItemDialog<T> : TELRIRIXPopupPage where T : class, ITableObject
    {
        /// <summary>
        /// Only the callback matching T is invoked. Parameter order follows the switch fields
        /// below, for example own, closed, opened for incidents.
        /// </summary>
        public Action<bool, bool, bool> DoGetCIncidentFilter;
        public Action<bool> DoGetAppointmentFilter;
        public Action<bool, bool> DoGetCustomerFilter;
        public Action<bool> DoGetArticleFilter;

        readonly TELRIRIXSwitch m_CIncident_Show_Own = new TELRIRIXSwitch(string.Empty, true);
        readonly TELRIRIXSwitch m_CIncident_Show_Closed = new TELRIRIXSwitch(string.Empty, true);
        readonly TELRIRIXSwitch m_CIncident_Show_Opened = new TELRIRIXSwitch(string.Empty, true);

        readonly TELRIRIXSwitch m_Scheduler_Show_Own = new TELRIRIXSwitch(string.Empty, true);

        readonly TELRIRIXSwitch m_Customer_Show_Customers = new TELRIRIXSwitch(string.Empty, true);
        readonly TELRIRIXSwitch m_Customer_Show_Interesents = new TELRIRIXSwitch(string.Empty, true);

        /// <summary>
        /// The favourites switch is the only one created with false as its second argument.
        /// </summary>
        readonly TELRIRIXSwitch m_Article_Show_Favorites = new TELRIRIXSwitch(string.Empty, false);

        public FilterItemDialog()
        {
            TELRIRIXTitleFrame frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Label_Filter), string.Empty);

            var btnAccept = new TELRIRIXButton { Text = TranslationManager.GetTranslation(TranslationType.Label_Select) };
            btnAccept.Clicked += OnAcceptButtonClicked;

            // The type checks use exact equality, so a subclass of a listed table type matches
            // none of the branches.
            if (typeof(T) == typeof(c_incident))
            {
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_CIncident_Filter_Own), false, false), m_CIncident_Show_Own);
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_CIncident_Filter_Closed), false, false), m_CIncident_Show_Closed);
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_CIncident_Filter_Open), false, false), m_CIncident_Show_Opened);
            }
            else if (typeof(T) == typeof(scheduler_appointment))
            {
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_Scheduler_Filter_Own), false, false), m_Scheduler_Show_Own);
            }
            else if (typeof(T) == typeof(customer))
            {
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_Customer_Filter_Customer), false, false), m_Customer_Show_Customers);
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_Customer_Filter_Interesent), false, false), m_Customer_Show_Interesents);
            }
            else if (typeof(T) == typeof(article))
            {
                frame.AddViewLine(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Label_Article_Filter_Favorit), false, false), m_Article_Show_Favorites);
            }

            // The separator and the accept button are placed below the filter lines in the frame.
            StackLayout layout = new StackLayout
            {
                Spacing = 5,
                Children =
                {
                    DataLayoutProvider.GetLineSeperator(),
                    btnAccept
                }
            };
            frame.AddLayout(layout);

            Content = new ContentView()
            {
                Content = new PopupProvider(false).GetPopupBase(frame),
            };
        }

        /// <summary>
        /// Reads IsToggled from the switches shown for T and passes the values in field order. This
        /// handler does not close the popup.
        /// </summary>
        void OnAcceptButtonClicked(object sender, EventArgs e)
        {
            if (typeof(T) == typeof(c_incident))
            {
                DoGetCIncidentFilter?.Invoke(m_CIncident_Show_Own.Switch.IsToggled,
                                             m_CIncident_Show_Closed.Switch.IsToggled,
                                             m_CIncident_Show_Opened.Switch.IsToggled);
            }
            else if (typeof(T) == typeof(scheduler_appointment))
            {
                DoGetAppointmentFilter?.Invoke(m_Scheduler_Show_Own.Switch.IsToggled);
            }
            else if (typeof(T) == typeof(customer))
            {
                DoGetCustomerFilter?.Invoke(m_Customer_Show_Customers.Switch.IsToggled,
                                            m_Customer_Show_Interesents.Switch.IsToggled);
            }
            else if (typeof(T) == typeof(article))
            {
                DoGetArticleFilter?.Invoke(m_Article_Show_Favorites.Switch.IsToggled);
            }
        }
    }
}

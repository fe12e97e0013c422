/*
 * Asks the user to rate service as excellent, average or poor and hands the answer to
 * DoGetCustomerSatisfaction. The CustomerSatisfaction layout holds three checkboxes, each in a row
 * with an icon and a translated label, and keeps at most one of them checked whenever a row or box
 * is tapped. On save the dialog reads the checked box; in required mode an empty choice raises an
 * alert and keeps the popup open, otherwise null is passed on and the popup closes.
 */
using System;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Rg.Plugins.Popup.Extensions;
using Calnotor.ERP.Shared;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Utilities;
using DorveRio.Objects;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using Image = Xamarin.Forms.Image;

namespace DorveRio.Ui.Dialog
{
    public class CustomerSatisfactionDialog : TELRIRIXPopupPage
    {
        private readonly CustomerSatisfaction m_SatisfactionObj;
        /// <summary>
        /// When true, saving without a checked box is refused.
        /// </summary>
        private readonly bool m_IsRequired;
        /// <summary>
        /// Receives the chosen rating, or null when nothing is checked and the choice is optional.
        /// </summary>
        public Action<CustomerSatisfactionType?> DoGetCustomerSatisfaction;

        public CustomerSatisfactionDialog(bool isRequired, string title = "")
        {
            m_SatisfactionObj = new CustomerSatisfaction();
            m_IsRequired = isRequired;

            TELRIRIXButton saveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Save)
            };
            saveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            saveButton.Clicked += OnSaveButtonTapped;

            // Used only for its close button and the popup frame, as this page derives from
            // TELRIRIXPopupPage.
            var popupProvider = new PopupProvider(false);
            StackLayout contactsLayout = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    m_SatisfactionObj,
                    saveButton,
                    new BoxView{ HeightRequest = 5 },
                    popupProvider.CloseButton
                }
            };
            // A null or empty title falls back to the translated prompt.
            if(string.IsNullOrEmpty(title))
            {
                title = TranslationManager.GetTranslation(TranslationType.Please_select_the_expectations_of_the_contact);
            }
            TELRIRIXTitleFrame titleFrame = new TELRIRIXTitleFrame(title, "", "");
            titleFrame.AddLayout(new StackLayout[] { contactsLayout });
            Content = new ContentView
            {
                Content = popupProvider.GetPopupBase(titleFrame)
            };

        }

        void OnSaveButtonTapped(object sender, EventArgs args)
        {
            CustomerSatisfactionType? customerSatisfaction = null;
            // customerSatisfaction stays null whenever this returns false, so the optional path
            // passes null to the callback.
            var isSelected = m_SatisfactionObj.GetSelectedSatisfactionObject(out customerSatisfaction);

            if (m_IsRequired && !isSelected)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Msg_Invalid_Input),
                             TranslationManager.GetTranslation(TranslationType.Msg_You_Have_Not_Selected_A_Satisfaction_Object),
                             TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            // The callback is invoked null-conditionally and the pop is not awaited.
            DoGetCustomerSatisfaction?.Invoke(customerSatisfaction);
            Navigation.PopPopupAsync();
        }
    }

    /// <summary>
    /// A vertical stack of three rating rows whose checkboxes act like radio buttons that can also
    /// all be left unchecked.
    /// </summary>
    class CustomerSatisfaction : StackLayout
    {
        readonly TELRIRIXCheckBox m_ExcellentSatisfaction;
        readonly TELRIRIXCheckBox m_AvarageSatisfaction;
        readonly TELRIRIXCheckBox m_PoorSatisfaction;

        public CustomerSatisfaction()
        {
            m_ExcellentSatisfaction = new TELRIRIXCheckBox(string.Empty, false, true);
            m_AvarageSatisfaction = new TELRIRIXCheckBox(string.Empty, false, true);
            m_PoorSatisfaction = new TELRIRIXCheckBox(string.Empty, false, true);

            var excellentSatisfactionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal, Children =
                {
                    m_ExcellentSatisfaction,
                    new Image {
                        Source = ImageSource.FromFile("satisfaction_excellent.png"),
                        HeightRequest = 24,
                        WidthRequest = 24,
                    },
                    new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Excellentservice), false, false)
                    {
                        VerticalTextAlignment = TextAlignment.Center
                    }
                }
            };
            // Each row carries two tap recognizers: tapping the row toggles its checkbox through
            // SetSelectedSatisfactionObject, while tapping the checkbox passes true, so the
            // handler leaves that box's state alone and only clears the others.
            excellentSatisfactionLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => {
                    SetSelectedSatisfactionObject(m_ExcellentSatisfaction);
                })
            });
            m_ExcellentSatisfaction.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => {
                    SetSelectedSatisfactionObject(m_ExcellentSatisfaction, true);
                })
            });

            var avarageSatisfactionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    m_AvarageSatisfaction,
                    new Image {
                        Source = ImageSource.FromFile("satisfaction_avarage.png"),
                        HeightRequest = 24,
                        WidthRequest = 24,
                    },
                    new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Normalservice), false, false)
                    {
                        VerticalTextAlignment = TextAlignment.Center
                    }
                }
            };
            // Same pairing as the excellent row: the row toggles its box, the box itself only
            // triggers clearing of the others.
            avarageSatisfactionLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => {
                    SetSelectedSatisfactionObject(m_AvarageSatisfaction);
                })
            });
            m_AvarageSatisfaction.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => {
                    SetSelectedSatisfactionObject(m_AvarageSatisfaction, true);
                })
            });

            var poorSatisfactionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    m_PoorSatisfaction,
                    new Image {
                        Source = ImageSource.FromFile("satisfaction_poor.png"),
                        HeightRequest = 24,
                        WidthRequest = 24,
                    },
                    new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.Poorservice), false, false)
                    {
                        VerticalTextAlignment = TextAlignment.Center
                    }
                }
            };
            // Same pairing again for the poor row.
            poorSatisfactionLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => {
                    SetSelectedSatisfactionObject(m_PoorSatisfaction);
                })
            });
            m_PoorSatisfaction.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => {
                    SetSelectedSatisfactionObject(m_PoorSatisfaction, true);
                })
            });

            // The order of adding sets the display order, excellent first.
            Children.Add(excellentSatisfactionLayout);
            Children.Add(avarageSatisfactionLayout);
            Children.Add(poorSatisfactionLayout);
        }

        /// <summary>
        /// The sender must be one of the three checkboxes, since it is cast without a check. After
        /// the optional toggle, if the tapped box is checked, SetChecked is called on each other
        /// box that is checked to clear it; if the tapped box ended up unchecked nothing else
        /// changes, so tapping the same row twice leaves no rating selected.
        /// </summary>
        void SetSelectedSatisfactionObject(Object sender, bool isSactisfactionObj = false)
        {
            var customerSatisfactionObj = (TELRIRIXCheckBox)sender;
            if (!isSactisfactionObj)
            {
                customerSatisfactionObj.SetChecked();
            }

            // Example: with average checked, tapping the excellent row checks excellent, then this
            // branch finds average checked and clears it, leaving only excellent.
            if (customerSatisfactionObj == m_ExcellentSatisfaction && m_ExcellentSatisfaction.IsChecked)
            {
                if (m_AvarageSatisfaction.IsChecked)
                {
                    m_AvarageSatisfaction.SetChecked();
                }
                if (m_PoorSatisfaction.IsChecked)
                {
                    m_PoorSatisfaction.SetChecked();
                }
            }
            else if (customerSatisfactionObj == m_AvarageSatisfaction && m_AvarageSatisfaction.IsChecked)
            {
                if (m_ExcellentSatisfaction.IsChecked)
                {
                    m_ExcellentSatisfaction.SetChecked();
                }
                if (m_PoorSatisfaction.IsChecked)
                {
                    m_PoorSatisfaction.SetChecked();
                }
            }
            else if (customerSatisfactionObj == m_PoorSatisfaction && m_PoorSatisfaction.IsChecked)
            {
                if (m_AvarageSatisfaction.IsChecked)
                {
                    m_AvarageSatisfaction.SetChecked();
                }
                if (m_ExcellentSatisfaction.IsChecked)
                {
                    m_ExcellentSatisfaction.SetChecked();
                }
            }
        }

        /// <summary>
        /// Checks the boxes in the order excellent, average, poor and reports the first checked
        /// one; the clearing above keeps at most one checked after each tap. With none checked the
        /// out value is null and the result is false.
        /// </summary>
        public bool GetSelectedSatisfactionObject(out CustomerSatisfactionType? satisfaction)
        {
            satisfaction = null;
            if (m_ExcellentSatisfaction.IsChecked)
            {
                satisfaction = CustomerSatisfactionType.Excellent;
                return true;
            }
            else if (m_AvarageSatisfaction.IsChecked)
            {
                satisfaction = CustomerSatisfactionType.Avarage;
                return true;
            }
            else if (m_PoorSatisfaction.IsChecked)
            {
                satisfaction = CustomerSatisfactionType.Poor;
                return true;
            }

            return false;
        }
    }
}

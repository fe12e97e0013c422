/*
 * Lets the user pick a time of day in a popup, keeping the selection only as "HH:MM" text in the
 * m_TimeResult label. Two hour grids, 07–18 and 19–06, are shown one at a time and swapped by the
 * < and > buttons; a tens grid (00–50) and a units grid (0–9) build the minutes. Every grid tap
 * goes through TapColRowButton, which rewrites the label, and GetResult parses it back into
 * integers. OK reports the selection through DoGetTime and Now the current local time; after
 * HideOkButton, Now reports the selection and Delete calls DoDelete. Each of them pops the popup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using Xamarin.Forms;
using Calnotor.Common;
using static System.Convert;
using static System.Linq.Enumerable;

namespace DorveRio.Ui.Dialog
{
    public class TimeDialog : TELRIRIXPopupPage
    {

        /// <summary>
        /// Holds the chosen time as text, normally "HH:MM"; it is the only record of the selection
        /// and GetResult reads it back when the time is reported.
        /// </summary>
        private TELRIRIXLabel m_TimeResult;

        /// <summary>
        /// Hours 07 to 18 are in m_GridAMHours and 19 to 06 in m_GridPMHours; exactly one of them
        /// is visible at a time.
        /// </summary>
        private Grid m_GridAMHours;
        private Grid m_GridPMHours;

        /// <summary>
        /// m_GridMinutes sets the tens of minutes (00–50), and m_GridPartMinutes sets the units
        /// digit (0–9) while keeping the tens.
        /// </summary>
        private Grid m_GridMinutes;
        private Grid m_GridPartMinutes;

        /// <summary>
        /// One style shared by every grid button, carrying text colour, font size, height and
        /// corner radius.
        /// </summary>
        private Style m_BtnDisplayStyle;

        private TELRIRIXButton m_NowButton;
        private TELRIRIXButton m_OKButton;
        private TELRIRIXButton m_DeleteButton;

        /// <summary>
        /// Called with (hour, minute) when a time is confirmed by OK, or by Now in either of its
        /// modes.
        /// </summary>
        public Action<int, int> DoGetTime;
        public Action DoDelete;

        /// <summary>
        /// stringTime becomes the starting label text; the tap logic and GetResult only use it when
        /// it splits into two parts at ':'. An empty string makes the first tap build the text from
        /// scratch.
        /// </summary>
        public TimeDialog(string stringTime, string title = "")
        {

            m_TimeResult = new TELRIRIXLabel(stringTime, true, true)
            {
                HeightRequest = 50,
                BackgroundColor = Stylesheet.BackgroundColor,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            m_BtnDisplayStyle = new Style(typeof(Xamarin.Forms.Button))
            {
                Setters =
                {
                    new Setter()
                    {
                        Property = Xamarin.Forms.Button.TextColorProperty,
                        Value = Color.White
                    },
                    new Setter()
                    {
                        Property = Xamarin.Forms.Button.FontSizeProperty,
                        Value = Fontsheet.GetFontSize(FontSizeType.Label)
                    },
                    new Setter()
                    {
                        Property = Xamarin.Forms.Button.HeightRequestProperty,
                        Value = Fontsheet.DefaultComponentHeight
                    },
                    new Setter()
                    {
                        Property = Xamarin.Forms.Button.CornerRadiusProperty,
                        Value = 5
                    }
                }
            };

            TELRIRIXButton previous = new TELRIRIXButton { Text = "<", VerticalOptions = LayoutOptions.Start, BackgroundColor = Stylesheet.BackgroundColor, WidthRequest = Fontsheet.DefaultComponentHeight, HeightRequest = Fontsheet.DefaultComponentHeight };
            TELRIRIXButton next = new TELRIRIXButton { Text = ">", VerticalOptions = LayoutOptions.Start, BackgroundColor = Stylesheet.BackgroundColor, WidthRequest = Fontsheet.DefaultComponentHeight, HeightRequest = Fontsheet.DefaultComponentHeight }; ;

            // Both arrows share one handler, so either of them simply swaps which hour grid is
            // visible.
            previous.Clicked += OnPreviousNextClicked;
            next.Clicked += OnPreviousNextClicked;

            // Passing 7 builds the 07–18 grid and any other value builds the 19–06 grid; the
            // latter starts hidden.
            m_GridAMHours = GetHoursGrid(7);
            m_GridPMHours = GetHoursGrid(0);
            m_GridPMHours.IsVisible = false;

            m_GridMinutes = GetMinutesGrid();
            m_GridPartMinutes = GetPartMunitesGrid();

            // OK reports the time shown in m_TimeResult; HideOkButton hides it.
            m_OKButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.General_Los),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Stylesheet.ActionNormalColor,
                TextColor = Color.White
            };
            m_OKButton.Clicked += OnOKClic;
            // Hidden until HideOkButton shows it; its visibility also decides which of its two
            // paths OnNowClic takes.
            m_DeleteButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.General_Delete),
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false
            };
            m_DeleteButton.Clicked += OnDeleteClic;

            m_NowButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.General_Now),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Stylesheet.ActionNormalColor,
                TextColor = Color.White
            };
            m_NowButton.Clicked += OnNowClic;

            PopupProvider popUp = new PopupProvider();

            StackLayout layoutSave = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                Children =
                {
                    m_OKButton,
                    m_DeleteButton,
                    popUp.CloseButton
                }
            };

            StackLayout layoutAll = new StackLayout
            {
                Spacing = 0,
                Padding = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new BoxView{ HeightRequest = 15},
                    m_TimeResult,
                    DataLayoutProvider.GetEmptyComponent(),
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            previous,
                            new StackLayout
                            {
                                Padding = 10,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Spacing = 10,
                                Children =
                                {
                                    m_GridAMHours,
                                    m_GridPMHours,
                                    m_GridMinutes,
                                    m_GridPartMinutes,
                                }
                            },
                            next
                        }
                    },
                    new BoxView{ HeightRequest = 15},
                    m_NowButton,
                    new BoxView{ HeightRequest = 15},
                    layoutSave
                }
            };

            // A null or empty title falls back to the TimePicker_StundenErfassen translation.
            if (string.IsNullOrEmpty(title))
            {
                title = TranslationManager.GetTranslation(TranslationType.TimePicker_StundenErfassen);
            }

            TELRIRIXTitleFrame contentFrame = new TELRIRIXTitleFrame(title);
            contentFrame.AddLayout(layoutAll);

            // Setup page content
            Content = new ScrollView()
            {
                Content = popUp.GetPopupBase(contentFrame)
            };

        }

        /// <summary>
        /// Switches to an edit mode: OK is hidden, Delete is shown, and Now takes the General_Los
        /// label that OK had. OnNowClic then sees the visible delete button and reports the
        /// selected time, so Now acts as the OK button.
        /// </summary>
        public void HideOkButton()
        {
            m_OKButton.IsVisible = false;
            m_DeleteButton.IsVisible = true;
            m_NowButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.General_Los));
        }

        public void HideNowButton()
        {
            m_NowButton.IsVisible = false;
        }

        private void OnOKClic(object sender, EventArgs args)
        {
            // GetResult runs twice on the same label text, once for the hour and once for the
            // minute, e.g. "14:35" gives (14, 35).
            DoGetTime?.Invoke(GetResult(true), GetResult(false));
            // Go back
            Navigation.PopPopupAsync(true);
        }

        private void OnPreviousNextClicked(object sender, EventArgs e)
        {
            // The AM grid starts visible and the PM grid hidden, so flipping both keeps exactly
            // one hour grid on screen.
            m_GridAMHours.IsVisible = !m_GridAMHours.IsVisible;
            m_GridPMHours.IsVisible = !m_GridPMHours.IsVisible;
        }

        public void OnNowClic(object sender, EventArgs args)
        {
            // Delete is visible only after HideOkButton; in that case this button stands in for OK
            // and reports the selected time.
            if (m_DeleteButton.IsVisible)
            {
                DoGetTime?.Invoke(GetResult(true), GetResult(false));
                // Go back
                Navigation.PopPopupAsync(true);
                return;
            }
            else
            {
                // Without HideOkButton, Now ignores the selection and reports the device's current
                // hour and minute, e.g. 09:41 gives (9, 41).
                DoGetTime?.Invoke(DateTime.Now.ToLocalTime().Hour, DateTime.Now.ToLocalTime().Minute);
            }

            Navigation.PopPopupAsync(true);
        }

        private bool GetDurationSum(int addDuration, int Sum1)
        {
            int Duration = 0;

            Duration = Duration + addDuration - Sum1;
            bool change = true;
            if (Duration > 0)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    change = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.General_Warning), "Trotzdem ändern", TranslationManager.GetTranslation(TranslationType.TimePicker_Ueberdeckung), TranslationManager.GetTranslation(TranslationType.General_Ja));
                });
                
            }
            return change;

        }
        private void OnDeleteClic(object sender, EventArgs args)
        {
            // The popup is popped even when DoDelete is null.
            DoDelete?.Invoke();
            // Go back
            Navigation.PopPopupAsync(true);
        }

        ///////////////////////////////////////////////////////////////////////////
        /// GET RESULT
        /// isHour: TRUE = HOUR, FALSE = MINUTE
        ///////////////////////////////////////////////////////////////////////////
        public int GetResult(bool isHour)
        {
            // Returns 0 for empty text or text that does not split into exactly two parts.
            // Otherwise the chosen part is parsed with Convert.ToInt16, which throws
            // FormatException for non-numeric text; "07:05" gives 7 for the hour and 5 for the
            // minute.
            if (!string.IsNullOrEmpty(m_TimeResult.Text))
            {
                string[] parts = m_TimeResult.Text.Split(':');

                if (parts.Count() == 2)
                {
                    if (isHour) return ToInt16(parts[0]);

                    return ToInt16(parts[1]);
                }
            }

            return 0;
        }

        /////////////////////////////////////////////////////////////////////////
        /// TAP BUTTON EVENT
        /// IF sender = Time: TimeResult = MM:00 
        /// IF sender = HH: TimeResult = HH:00
        /// IF sender = HH:MM  => CHANGE HH:MM  
        /////////////////////////////////////////////////////////////////////////
        private void TapColRowButton(object sender, EventArgs args)
        {
            // The sender is always a button made by GetButton, whose ClassId is "True" for hour
            // buttons and "False" for minute buttons and whose BindingContext is its trimmed
            // label.
            Button button = (Button)sender;

            // With no time yet, an hour tap gives "HH:00" ("07" → "07:00") and a minute tap gives
            // "00:MM" padded to two digits ("30" → "00:30", "5" → "00:05").
            if (m_TimeResult.Text.IsNullOrEmpty())
            {
                if (button.ClassId == true.ToString())
                {
                    m_TimeResult.Text = string.Format("{0}:00", button.BindingContext);
                }
                else
                {
                    short selected = ToInt16(button.BindingContext.ToString());

                    if (selected > 9)
                    {
                        m_TimeResult.Text = string.Format("00:{0}", selected);
                    }
                    else
                    {
                        m_TimeResult.Text = string.Format("00:0{0}", selected);
                    }
                }
            }
            else
            {
                // Text that does not split into exactly two parts at ':' is left unchanged by any
                // tap.
                string[] parts = m_TimeResult.Text.Split(':');

                if (parts.Count() == 2)
                {

                    // sStunde is parsed from the part after ':', so it is the current minutes;
                    // iSelHour below is its tens digit.
                    short sStunde = ToInt16(parts[1]);

                    if (button.ClassId == true.ToString())
                    {
                        // An hour tap replaces only the hour part and keeps the minute text, e.g.
                        // "08:35" with 14 gives "14:35".
                        m_TimeResult.Text = string.Format("{0}:{1}", button.BindingContext, parts[1]);
                    }
                    else
                    {
                        int iSelHour = sStunde / 10;
                        string z = button.BindingContext.ToString();
                        short selected = ToInt16(z);

                        // Only the "00" tens button gives selected 0 with a two-character value;
                        // it resets the minutes to "00", whereas the units "0" falls through to
                        // keep the tens.
                        if (selected == 0 && z.Length > 1)
                        {
                            m_TimeResult.Text = parts[0] + ":00";
                            return;
                        }


                        // Tens buttons 10–50 replace the whole minute part and drop the units,
                        // e.g. "08:35" with 40 gives "08:40".
                        if (selected > 9)
                        {
                            m_TimeResult.Text = string.Format("{0}:{1}", parts[0], selected);
                        }
                        else
                        {
                            // A units tap keeps the current tens digit: "08:35" with 7 gives
                            // 3*10+7, i.e. "08:37"; with tens 0, "08:05" with 7 gives "08:07",
                            // keeping the leading zero.
                            if (iSelHour == 0)
                            {
                                m_TimeResult.Text = string.Format("{0}:0{1}", parts[0], selected);
                            }
                            else
                            {
                                m_TimeResult.Text = string.Format("{0}:{1}", parts[0], iSelHour * 10 + selected);
                            }
                        }
                    }
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /// CREATE BUTTON 
        /// txt: Content of button
        /// isHours: TRUE = hour button, FALSE = minute button
        /////////////////////////////////////////////////////////////////////////
        private Button GetButton(string txt, bool isHours, bool isPart = false)
        {
            Button r_button = new Button();

            r_button.Style = m_BtnDisplayStyle;

            r_button.Text = txt;
            // BindingContext gets the label without its padding spaces, e.g. "07 " becomes "07"
            // and " 5 " becomes "5"; TapColRowButton reads both the value and its length from it.
            r_button.BindingContext = txt.Trim();
            r_button.Clicked += this.TapColRowButton;
            // ClassId stores "True" or "False" so TapColRowButton can tell hour buttons from
            // minute buttons.
            r_button.ClassId = isHours.ToString();

            return r_button;
        }

        /////////////////////////////////////////////////////////////////////////
        /// CREATE TIME GRID: (H)HS
        /// GRID WITH 6 COLUMNS AND 2 ROWS
        /// start: 7 = hours 07 to 18, otherwise hours 19 to 06
        /////////////////////////////////////////////////////////////////////////
        private Grid GetHoursGrid(int start)
        {
            // Builds two rows of six: for start 7 these are 07–12 and 13–18; otherwise 19–23 plus
            // 00, then 01–06.
            TimeGrid r_Grid = new TimeGrid(6);
            // Adds a background-colour setter to the shared style before this grid's buttons are
            // created; the two minute grid builders do the same with their own colours.
            m_BtnDisplayStyle.Setters.Add(new Setter()
            {
                Property = Xamarin.Forms.Button.BackgroundColorProperty,
                Value = Color.FromHex("3287FF")
            });

            if (start == 7)
            {

                r_Grid.SetButtonText(GetButton("07 ", true), 0, 0);
                r_Grid.SetButtonText(GetButton("08 ", true), 1, 0);
                r_Grid.SetButtonText(GetButton("09 ", true), 2, 0);
                r_Grid.SetButtonText(GetButton("10 ", true), 3, 0);
                r_Grid.SetButtonText(GetButton("11 ", true), 4, 0);
                r_Grid.SetButtonText(GetButton("12 ", true), 5, 0);

                r_Grid.AddRow();

                r_Grid.SetButtonText(GetButton("13 ", true), 0, 1);
                r_Grid.SetButtonText(GetButton("14 ", true), 1, 1);
                r_Grid.SetButtonText(GetButton("15 ", true), 2, 1);
                r_Grid.SetButtonText(GetButton("16 ", true), 3, 1);
                r_Grid.SetButtonText(GetButton("17 ", true), 4, 1);
                r_Grid.SetButtonText(GetButton("18 ", true), 5, 1);
            }
            else
            {
                r_Grid.SetButtonText(GetButton("19 ", true), 0, 0);
                r_Grid.SetButtonText(GetButton("20 ", true), 1, 0);
                r_Grid.SetButtonText(GetButton("21 ", true), 2, 0);
                r_Grid.SetButtonText(GetButton("22 ", true), 3, 0);
                r_Grid.SetButtonText(GetButton("23 ", true), 4, 0);
                r_Grid.SetButtonText(GetButton("00 ", true), 5, 0);

                r_Grid.AddRow();

                r_Grid.SetButtonText(GetButton("01 ", true), 0, 1);
                r_Grid.SetButtonText(GetButton("02 ", true), 1, 1);
                r_Grid.SetButtonText(GetButton("03 ", true), 2, 1);
                r_Grid.SetButtonText(GetButton("04 ", true), 3, 1);
                r_Grid.SetButtonText(GetButton("05 ", true), 4, 1);
                r_Grid.SetButtonText(GetButton("06 ", true), 5, 1);
            }

            return r_Grid;
        }

        private Grid GetMinutesGrid()
        {
            // One row of six tens buttons, 00 to 50; "00" keeps two characters so TapColRowButton
            // can tell it apart from the units "0".
            TimeGrid r_Grid = new TimeGrid(6);
            m_BtnDisplayStyle.Setters.Add(new Setter()
            {
                Property = Xamarin.Forms.Button.BackgroundColorProperty,
                Value = Color.Orange
            });

            r_Grid.SetButtonText(GetButton("00 ", false), 0, 0);
            r_Grid.SetButtonText(GetButton("10 ", false), 1, 0);
            r_Grid.SetButtonText(GetButton("20 ", false), 2, 0);
            r_Grid.SetButtonText(GetButton("30 ", false), 3, 0);
            r_Grid.SetButtonText(GetButton("40 ", false), 4, 0);
            r_Grid.SetButtonText(GetButton("50 ", false), 5, 0);

            return r_Grid;
        }

        private Grid GetPartMunitesGrid()
        {
            // Two rows of five units buttons, 0–4 and 5–9; their labels are padded with spaces,
            // but the BindingContext holds the bare digit.
            TimeGrid r_Grid = new TimeGrid(5);
            m_BtnDisplayStyle.Setters.Add(new Setter()
            {

                Property = Xamarin.Forms.Button.BackgroundColorProperty,
                Value = Color.FromRgb(180, 180, 180)
            });

            r_Grid.SetButtonText(GetButton(" 0 ", false, true), 0, 0);
            r_Grid.SetButtonText(GetButton(" 1 ", false, true), 1, 0);
            r_Grid.SetButtonText(GetButton(" 2 ", false, true), 2, 0);
            r_Grid.SetButtonText(GetButton(" 3 ", false, true), 3, 0);
            r_Grid.SetButtonText(GetButton(" 4 ", false, true), 4, 0);

            r_Grid.AddRow();

            r_Grid.SetButtonText(GetButton(" 5 ", false, true), 0, 1);
            r_Grid.SetButtonText(GetButton(" 6 ", false, true), 1, 1);
            r_Grid.SetButtonText(GetButton(" 7 ", false, true), 2, 1);
            r_Grid.SetButtonText(GetButton(" 8 ", false, true), 3, 1);
            r_Grid.SetButtonText(GetButton(" 9 ", false, true), 4, 1);

            return r_Grid;
        }
    }
}

/*
 * Lets the user enter a quantity by typing or with a stepper, checks it against a min/max range
 * and returns it through DoGetQuantity. Stepper changes are written into the entry, so the entry
 * text is what gets validated. Callers may switch on optional parts after construction. These are
 * an info block (SetInfoText), a stock selection row (SetActionStockInfo) and an article-ident row
 * (SetArticleIdentCustomViewInfo). Tapping the stock row either clears the chosen stock or opens a
 * stock list. When a stock is picked, its stock position for the article is checked against the
 * entered quantity. The delete button asks for confirmation and reports through DoDeleteItem.
 */
using Rg.Plugins.Popup.Extensions;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using System;
using System.Threading.Tasks;



using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;

namespace DorveRio.Ui.Dialog
{
    public class QuantityInputDialog : TELRIRIXPopupPage
    {
        /// <summary>
        /// Receives the validated quantity; it is invoked before the popup is popped.
        /// </summary>
        public Action<Double> DoGetQuantity;
        /// <summary>
        /// Invoked with true only when the user confirms the delete prompt.
        /// </summary>
        public Action<bool> DoDeleteItem;
        /// <summary>
        /// Forwarded from the close button's DoCloseDialog hook, set near the end of the
        /// constructor.
        /// </summary>
        public Action DoDialogClose;

        private readonly TELRIRIXEntry m_InputEntry;
        private readonly Xamarin.Forms.Stepper m_InputStepper;
        private readonly TELRIRIXLabel m_DetailTitleLabel;
        private readonly TELRIRIXLabel m_DetailTextLabel;
        private readonly Xamarin.Forms.StackLayout m_DetailLayout;
        private readonly TELRIRIXButton m_SaveButton;
        private readonly TELRIRIXButton m_DeleteButton;

        /// <summary>
        /// Its BindingContext holds the selected stock, or null for none, and GetStockObject reads
        /// it; its RightLayout's BindingContext holds the article that is looked up in the stock.
        /// </summary>
        private TELRIRIXRightButtonLayout m_CustomObjectLayout;
        private TELRIRIXRightButtonLayout m_ArticleIdentLayout;

        /// <summary>
        /// Passed on to the stock selection list opened from the stock row.
        /// </summary>
        private company m_CompanyObject;

        /// <summary>
        /// Inclusive bounds checked on save and again after a stock is picked.
        /// </summary>
        private readonly double m_MaxValue;
        private readonly double m_MinValue;

        /// <summary>
        /// minvalue and maxvalue bound what PushQuantity accepts. The stepper has its own minimum
        /// of 1, which is separate from minvalue; without subtraction it cannot step below the
        /// start value. showMinusPlusButton false hides the stepper.
        /// </summary>
        public QuantityInputDialog(String title, Double startvalue, bool deleteable = false, double minvalue = 0.01, double maxvalue = 999999, Xamarin.Forms.StackLayout thumbnail=null, bool showMinusPlusButton = true, bool enableSubtraction = true)
        {
            m_MinValue = minvalue;
            m_MaxValue = maxvalue;

            m_SaveButton = new TELRIRIXButton()
            {
                Text = TranslationManager.GetTranslation(TranslationType.SAVE_STRING),
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,

            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor, Xamarin.Forms.Color.White);
            m_SaveButton.Clicked += (object o, EventArgs a) =>
            {
                PushQuantity();
            };

            m_DeleteButton = new TELRIRIXButton()
            {
                Text = TranslationManager.GetTranslation(TranslationType.DELETE_STRING),
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                IsVisible = deleteable,
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Xamarin.Forms.Color.White,

            };
            m_DeleteButton.Clicked += (object o, EventArgs a) =>
            {
                PushDelete();
            };

            m_CustomObjectLayout = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.STOCK_ADAPT), "")
            {
                IsVisible = false,
                BindingContext = null
            };

            m_CustomObjectLayout.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() =>
                {
                    DoStockAction();
                })
            });


            // The entry's text is parsed with Utils.ParseDoubleString when saving.
            m_InputEntry = new TELRIRIXEntry
            {
                Keyboard = Xamarin.Forms.Keyboard.Telephone,

            };
            // String interpolation formats with the current culture, so 2.5 may appear as "2,5".
            m_InputEntry.Text = $"{startvalue}";
            // Pressing return saves only while the stock row is hidden; with the stock row shown,
            // the user must tap save.
            m_InputEntry.Completed += (object o, EventArgs e) =>
            {
                if (!m_CustomObjectLayout.IsVisible)
                {
                    PushQuantity();
                }
            };

            // With subtraction, the floor is 1; without it, the floor is max(1, startvalue). For
            // example, startvalue 5 gives a floor of 5, so the stepper can only go up, and
            // startvalue 0.5 gives a floor of 1.
            m_InputStepper = new Xamarin.Forms.Stepper
            {
                Minimum = enableSubtraction ? 1 : Math.Max(1, startvalue),
                Maximum = maxvalue,
                Increment = 1,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.Center,
                IsVisible = showMinusPlusButton
            };
            // Value is coerced into the stepper's range. The handler is attached afterwards, so
            // this first assignment does not overwrite the entry's exact start text (for example,
            // 0.5 stays "0.5" even though the stepper shows 1).
            m_InputStepper.Value = startvalue;
            m_InputStepper.ValueChanged += OnInputStepperValueChanged;

            m_DetailTitleLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.INFO_STRING), true, true);
            m_DetailTextLabel = new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.NO_DETAIL_INFOS_STRING), false, false)
            {
                FontAttributes = Xamarin.Forms.FontAttributes.Italic
            };
            // Hidden until SetInfoText is called.
            m_DetailLayout = new Xamarin.Forms.StackLayout
            {
                IsVisible = false,
                Children = {
                        m_DetailTitleLabel,
                        m_DetailTextLabel
                    }
            };

            // Hidden until SetArticleIdentCustomViewInfo is called.
            m_ArticleIdentLayout = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.ARTICLE_ITEM_LIST_STRING), string.Empty)
            {
                IsVisible = false
            };
            m_ArticleIdentLayout.SetLayoutHeightAdd(50);

            m_ArticleIdentLayout.RightLayout.VerticalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand;

            m_ArticleIdentLayout.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() =>
                {
                    ShowArticleIdentItemListDialog();
                })
            });

            Xamarin.Forms.StackLayout stackLayout = new Xamarin.Forms.StackLayout
            {
                Spacing = 10,
                Padding = new Xamarin.Forms.Thickness(10)
            };

            // A thumbnail, when given, goes above the entry, followed by a spacer.
            if (thumbnail != null)
            {
                stackLayout.Children.Add(thumbnail);
                stackLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());
            }

            stackLayout.Children.Add(m_InputEntry);
            stackLayout.Children.Add(m_InputStepper);

            var popupProvider = new PopupProvider(false);


            Xamarin.Forms.StackLayout bottomButtonLayout = new Xamarin.Forms.StackLayout()
            {
                Padding = new Xamarin.Forms.Thickness(0, 10, 0, 10),
                Children = { m_DeleteButton, popupProvider.CloseButton },
                Spacing = 15,
                Orientation = Xamarin.Forms.StackOrientation.Horizontal
            };

            var layout = new Xamarin.Forms.StackLayout
            {
                Spacing = 3,
                Padding = 3,
                Children = {
                        m_SaveButton,
                        bottomButtonLayout,
                        m_CustomObjectLayout,
                        m_ArticleIdentLayout,
                        new Xamarin.Forms.BoxView(){ HeightRequest = 16},
                        m_DetailLayout
                    }
            };

            

            TELRIRIXTitleFrame frame = new TELRIRIXTitleFrame(title, string.Empty);
            frame.AddLayout(stackLayout, layout);

            // Only the close button path raises DoDialogClose; saving and deleting pop the popup
            // without it.
            popupProvider.DoCloseDialog = () =>  { DoDialogClose?.Invoke(); };

            // A ScrollView lets a tall layout (thumbnail, detail text) scroll inside the popup.
            this.Content = new Xamarin.Forms.ScrollView
            {
                Content = popupProvider.GetPopupBase(frame)
            };
        }

        /// <summary>
        /// Shows the detail block. An empty text shows the translated "no details" message; null is
        /// not equal to string.Empty, so it is assigned as is.
        /// </summary>
        public void SetInfoText(string title, string text)
        {
            m_DetailTitleLabel.Text = title;
            m_DetailLayout.IsVisible = true;
            if (text == string.Empty)
            {
                m_DetailTextLabel.Text = TranslationManager.GetTranslation(TranslationType.NO_DETAIL_INFOS_STRING);
                return;
            }
            m_DetailTextLabel.Text = text;
        }

        /// <summary>
        /// Shows the stock row and stores the company, stock and article that DoStockAction uses.
        /// The label is set only for a non-null stock, so a null stock leaves the row visible with
        /// its previous label.
        /// </summary>
        public void SetActionStockInfo(stock obj, article articleObj, company companyObj)
        {
            this.m_CompanyObject = companyObj;
            this.m_CustomObjectLayout.IsVisible = true;
            this.m_CustomObjectLayout.BindingContext = obj;
            this.m_CustomObjectLayout.RightLayout.BindingContext = articleObj;
            if (obj != null)
            {
                m_CustomObjectLayout.SetRightLabelText(obj.name);
            }
        }

        /// <summary>
        /// tfArticleObj is dereferenced right away, so it must not be null; it also becomes the
        /// row's BindingContext for the tap handler.
        /// </summary>
        public void SetArticleIdentCustomViewInfo(time_flow_article tfArticleObj)
        {
            this.m_ArticleIdentLayout.IsVisible = true;
            m_ArticleIdentLayout.SetRightLabelText(tfArticleObj.article_ident_numbers);
            this.m_ArticleIdentLayout.BindingContext = tfArticleObj;
        }

        private void ShowArticleIdentItemListDialog()
        {
            // The type check also skips the call while the context is null.
            if (m_ArticleIdentLayout.BindingContext is time_flow_article tfArticleObj)
            {
                TimeFlowArticleInfo.ShowItemListDialog(tfArticleObj, this, m_ArticleIdentLayout);
            }
        }

        /// <summary>
        /// A zero start value sets the stepper to 1 and the entry to the minimum; for example,
        /// minvalue 0.01 shows "0.01" while the stepper sits at 1. The entry is written after the
        /// stepper, because the stepper's change handler also writes the entry and the explicit
        /// text must win.
        /// </summary>
        public void SetStartValue(double statValue)
        {
            if (statValue != 0)
            {
                m_InputStepper.Value = statValue;
                m_InputEntry.Text = $"{statValue}";
            }
            else
            {
                m_InputStepper.Value = 1;
                m_InputEntry.Text = $"{m_MinValue}";
            }
            
        }

        /// <summary>
        /// Keeps the entry in step with the stepper; saving reads the entry only.
        /// </summary>
        void OnInputStepperValueChanged(object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            m_InputEntry.Text = $"{e.NewValue}";
        }

        /// <summary>
        /// Unparsable text falls back to -1, which is treated as invalid like out-of-range values.
        /// With the defaults 0.01 and 999999, "0" is rejected and "5" is accepted. A rejected value
        /// keeps the popup open.
        /// </summary>
        private void PushQuantity()
        {
            var temp = m_InputEntry.Text;
            var doub = Utils.ParseDoubleString(temp, -1.0);
            if ((doub < m_MinValue) || (doub > m_MaxValue) || (doub == -1.0))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.INPUT_ERROR_STRING), TranslationManager.GetTranslation(TranslationType.INVALID_QUANTITY), TranslationManager.GetTranslation(TranslationType.OK_STRING));
                return;
            }
            this.DoGetQuantity?.Invoke(doub);
            Navigation.PopPopupAsync();
        }

        /// <summary>
        /// The cancel button uses the OK translation. The popup closes whether or not the user
        /// confirms.
        /// </summary>
        private async void PushDelete()
        {
            if (await this.DisplayAlert(TranslationManager.GetTranslation(TranslationType.DELETE_STRING),
                                        TranslationManager.GetTranslation(TranslationType.ARE_YOU_SURE_SHORT_STRING),
                                        TranslationManager.GetTranslation(TranslationType.YES_STRING),
                                        TranslationManager.GetTranslation(TranslationType.OK_STRING)))
            {
                DoDeleteItem?.Invoke(true);
            }
            await Navigation.PopPopupAsync();
        }

        /// <summary>
        /// With a stock already chosen, the user is asked about deleting it: "yes" clears the
        /// selection and returns, "no" falls through to choosing another stock.
        /// </summary>
        private async void DoStockAction()
        {
            if (m_CustomObjectLayout.BindingContext != null)
            {
                if (await UserDialogs.ConfirmAsync(TranslationManager.GetTranslation(TranslationType.ARE_YOU_SURE_SHORT_STRING),
                                                TranslationManager.GetTranslation(TranslationType.DELETE_STRING),
                                                TranslationManager.GetTranslation(TranslationType.YES_STRING),
                                                TranslationManager.GetTranslation(TranslationType.NO_STRING)))
                {
                    this.m_CustomObjectLayout.SetRightLabelText("");
                    this.m_CustomObjectLayout.BindingContext = null;
                    return;
                }
            }

            var dialog = new SelectListObjectDialog<stock>(TranslationManager.GetTranslation(TranslationType.STOCK_SELECT), RepositoryItem.Stock, Ui.Layout.Template.StockTemplate.GetTemplate(true, false), false, this.m_CompanyObject);
            // A loading indicator covers the time until the list popup has been pushed.
            using (UserDialogs.Loading(TranslationType.LOADING_STRING))
            {
                await Task.Delay(5);
                await Navigation.PushPopupAsync(dialog);
                // The handler is attached after the push has been awaited. A picked stock is
                // stored and shown before the checks below, so it stays selected even when they
                // fail; the checks only raise alerts.
                dialog.DoGetObjectCloseDialog = async (stock obj) =>
                {
                    if (obj != null)
                    {
                        m_CustomObjectLayout.BindingContext = obj;

                        m_CustomObjectLayout.SetRightLabelText(obj.name);
                        var doub = Utils.ParseDoubleString(m_InputEntry.Text, -1.0);
                        if ((doub < m_MinValue) || (doub > m_MaxValue) || (doub == -1.0))
                        {
                            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.INPUT_ERROR_STRING), TranslationManager.GetTranslation(TranslationType.INVALID_QUANTITY), TranslationManager.GetTranslation(TranslationType.OK_STRING));
                            return;
                        }
                        // This is null if SetActionStockInfo gave no article; the alerts below then
                        // show an empty article number.
                        var tempObj = (m_CustomObjectLayout.RightLayout.BindingContext as article);
                        var stockPos = RepositoryItem.StockPos.FindStockPos(obj, tempObj);
                        if (stockPos==null)
                        {
                            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.ERROR_STRING), string.Format(TranslationManager.GetTranslation(TranslationType.ARTICLE_NOT_IN_STOCK_LIST), tempObj?.number, obj.name), TranslationManager.GetTranslation(TranslationType.QUIT_STRING));
                            return;
                        }
                        // For example, an entered 10 against an available 4 raises an alert that
                        // shows both numbers, the article number and the stock name.
                        if (stockPos.available_quantity < doub)
                        {
                            await DisplayAlert(TranslationManager.GetTranslation(TranslationType.ERROR_STRING), string.Format(TranslationManager.GetTranslation(TranslationType.ARTICLE_CHANGE_QUANTITY_TOO_HIGH), doub, stockPos.available_quantity, tempObj?.number, obj.name), TranslationManager.GetTranslation(TranslationType.QUIT_STRING));
                            return;
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Returns 0 when parsing fails, because TryParse leaves the out value at 0 and returns
        /// false rather than throwing. With German culture settings, "2.5" becomes "2,5" and parses
        /// as 2.5.
        /// </summary>
        private double GetQuantity(bool withDisplayAlert = true)
        {
            double zahl = 0;
            string eingabe = m_InputEntry.Text.Replace('.', ','); //Ersetze '.' durch ',' nur in der Eingabe, da der parser in DE Einstellungen nur ',' akzeptiert
            try
            {
                double.TryParse(eingabe, out zahl);
            }
            catch (Exception)
            {
                if (withDisplayAlert)
                {
                    DisplayAlert(TranslationManager.GetTranslation(TranslationType.INPUT_ERROR_STRING), TranslationManager.GetTranslation(TranslationType.INVALID_QUANTITY), TranslationManager.GetTranslation(TranslationType.OK_STRING));
                }
            }
            return zahl;
        }

        /// <summary>
        /// Null when no stock was chosen or the selection was cleared.
        /// </summary>
        public stock GetStockObject()
        {
            return m_CustomObjectLayout.BindingContext as stock;
        }
        /// <summary>
        /// Returns the ident numbers shown in the row, as set by SetArticleIdentCustomViewInfo or
        /// changed by the item list dialog.
        /// </summary>
        public string GetArticleIdentList()
        {
            return m_ArticleIdentLayout.GetRightLabelText();
        }
    }
}

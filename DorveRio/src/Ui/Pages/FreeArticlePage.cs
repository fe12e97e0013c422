/*
 * Edits a free-text article line and hands the result back to the caller as a T through the
 * DoGetObjectValue callback. The form is pre-filled from an existing order position or time flow
 * article, if one is given. Save checks description, quantity, unit and base-price quantity in
 * that order, and hands the value back only when all four pass. A barcode scan looks the code up
 * among articles: a match opens a quantity dialog whose answer is handed back immediately and
 * logged in the scan frame, while no match copies the code into the article number and description
 * fields.
 */
using System;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Realms;
using DorveRio.Ui.Layout;
using DorveRio.Common;
using System.Threading.Tasks;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;

namespace DorveRio.Ui.Pages
{
    public partial class FreeArticlePage<T> : TELRIRIXContentPage where T : RealmObject
    {
        /// <summary>
        /// Existing time flow article being edited; its values pre-fill the form only when no order
        /// position is set.
        /// </summary>
        private time_flow_article m_TimeFlowArticleObject;
        /// <summary>
        /// Article found by the most recent scan; it is kept only until the quantity dialog answers
        /// and is then cleared.
        /// </summary>
        private article m_ArticleObject;
        private TELRIRIXEntryLayout m_ArticleNr;
        private TELRIRIXEntryLayout m_Price;
        private TELRIRIXEntryLayout m_PriceUnit;
        private TELRIRIXEntryLayout m_Quantity;
        private TELRIRIXEditorLayout m_Description;
        private TELRIRIXSelectListObjectLayout<article_unit> m_Unit;
        private TELRIRIXHeaderControlFrame m_ArticleScanFrame;
        private c_incident m_CIncidentObject;
        private s_order m_SOrderObject;
        /// <summary>
        /// When set, the order position takes precedence over the time flow article for pre-filling
        /// and also enables the delete button.
        /// </summary>
        private s_order_pos m_OrderPosObject;

        /// <summary>
        /// Receives the value built by GetObjectValue, both after each confirmed scan and on a
        /// valid save.
        /// </summary>
        public Action<T> DoGetObjectValue;
        public Action<T, double> DoGetObjectValueList;
        /// <summary>
        /// Invoked only when the user confirms deletion.
        /// </summary>
        public Action DoDeleteStatus;

        public FreeArticlePage(c_incident cincidentObject, time_flow_article timeFlowArticleObject = null, s_order sorderObject = null, s_order_pos sorderPosObject = null)
        {
            m_CIncidentObject = cincidentObject;
            m_SOrderObject = sorderObject;
            m_OrderPosObject = sorderPosObject;
            m_TimeFlowArticleObject = timeFlowArticleObject;

            m_ArticleObject = null;
            m_ArticleNr = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.ArticleNumber), Keyboard.Text);
            m_Price = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Price), Keyboard.Telephone, string.Empty, "€");
            // The base-price quantity starts at "1", so an untouched field passes the
            // positive-value check on save.
            m_PriceUnit = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Quantity_Base_Price), Keyboard.Numeric, "1");
            m_Unit = new TELRIRIXSelectListObjectLayout<article_unit>(TranslationManager.GetTranslation(TranslationType.Unit), TranslationManager.GetTranslation(TranslationType.NotSelected), TranslationManager.GetTranslation(TranslationType.Unit), true);
            // The unit picker lists article units from the repository; its unselected state shows
            // the NotSelected text, which OnSaveButtonClicked detects by string comparison.
            m_Unit.SetSelectListPageInfo(RepositoryItem.ArticleUnit, ArticleUnitTemplate.GetTemplate(false));
            m_Quantity = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Quantity), Keyboard.Telephone, string.Empty);
            m_Description = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.Description), 120);
            m_ArticleScanFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.SCAN_EXPRESS));
            m_ArticleScanFrame.SetShowHideButton();
            // The add image in the scan frame header starts a barcode scan.
            m_ArticleScanFrame.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.Add)).GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Xamarin.Forms.Command(() => OnScanButtonTapped(null, null))
            });
            // The article number field stays hidden; it is only filled when a scanned code matches
            // no article.
            m_ArticleNr.SetLayoutInVisible();

            // The title also mentions services when the page produces time flow articles.
            if (typeof(T) == typeof(time_flow_article))
            {
                RenderTitle(TranslationManager.GetTranslation(TranslationType.Article) + " / " + TranslationManager.GetTranslation(TranslationType.Service));
            }
            else
            {
                RenderTitle(TranslationManager.GetTranslation(TranslationType.Article));
            }
            // RenderToolbar and RenderPage read the objects stored above, so those fields must be
            // assigned before these calls.
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_TimeFlowArticleObject = null;
            m_ArticleObject = null;
            m_ArticleNr = null;
            m_Price = null;
            m_PriceUnit = null;
            m_Quantity = null;
            m_Description = null;
            m_Unit = null;
            m_CIncidentObject = null;
            m_SOrderObject = null;
            m_OrderPosObject = null;
        }

        public override void RenderPage()
        {
            // When neither object is given, the fields keep the defaults set in the constructor.
            if(m_OrderPosObject != null)
            {
                m_Quantity.SetTextValue(m_OrderPosObject.quantity.ToString());
                m_Price.SetTextValue(m_OrderPosObject.sale_price.ToString());
                m_Description.SetEditorText(m_OrderPosObject.short_rich_text_id);
                m_PriceUnit.SetTextValue(m_OrderPosObject.price_unit.ToString());

                // A unit is only selected when the source has one; otherwise the picker stays on
                // NotSelected and save is refused until a unit is chosen.
                if(m_OrderPosObject.article_unit_id != null)
                {
                    m_Unit.SetSelectedObject(m_OrderPosObject.article_unit_id, m_OrderPosObject.article_unit_id.unit_text);
                }
            }
            else if(m_TimeFlowArticleObject != null)
            {
                m_Quantity.SetTextValue(m_TimeFlowArticleObject.quantity.ToString());
                m_Price.SetTextValue(m_TimeFlowArticleObject.sale_price.ToString());
                m_Description.SetEditorText(m_TimeFlowArticleObject.rich_text_id);
                m_PriceUnit.SetTextValue(m_TimeFlowArticleObject.price_unit.ToString());

                if(m_TimeFlowArticleObject.article_unit_id != null)
                {
                    m_Unit.SetSelectedObject(m_TimeFlowArticleObject.article_unit_id, m_TimeFlowArticleObject.article_unit_id.unit_text);
                }
            }

            var contentLayout = new StackLayout
            {
                Padding = new Thickness(0, 5, 0, 0),
                Spacing = 1,
                Children =
                {
                    m_ArticleNr,
                    m_Description,
                    m_Quantity,
                    m_Unit,
                    m_Price,
                    m_PriceUnit,
                    DataLayoutProvider.GetViewLineSeperator(),
                    DataLayoutProvider.GetEmptyComponent(),
                    m_ArticleScanFrame
                }
            };

            Content = new ScrollView
            {
                Content = contentLayout
            };
        }

        public override void RenderToolbar()
        {
            // Delete is offered only when an existing order position or time flow article is being
            // edited.
            if (m_OrderPosObject != null || m_TimeFlowArticleObject != null)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Delete), "control_deletebasket.png", OnDeleteButtonClicked, ToolbarItemOrder.Primary, 0));
            }
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Puts the given text into the description editor, which is the field save requires to be
        /// non-empty.
        /// </summary>
        public void SetArticleNumber(string articleNr)
        {
            m_Description.SetEditorText(articleNr);
        }

        private async void OnScanButtonTapped(object sender, EventArgs args)
        {
            // On UWP the result arrives through the UWPScan callback, which is assigned after
            // ScanUWPAsync returns; each text delivered there goes through SetArticleValues.
            if(CommonSettings.IsUWP)
            {
                await ScannerProvider.ScanUWPAsync();
                ScannerProvider.UWPScan = async (txt) => {
                    await SetArticleValues(txt);
                };
            }
            else
            {
                var barcodeValue = await ScannerProvider.ScanAsync();
                // A cancelled or empty scan leaves the form unchanged.
                if (!string.IsNullOrEmpty(barcodeValue))
                {
                    await SetArticleValues(barcodeValue);
                }
            }
        }

        private async Task<bool> SetArticleValues(string articleNr)
        {
            var articleList = RepositoryItem.Article.FindAllArticle(articleNr);
            if (articleList.Any())
            {
                // Only the first match is used when several articles share the number.
                m_ArticleObject = articleList.First();
                var dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.Quantity), 1);
                dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.ArticleDescription), m_ArticleObject.rich_text_id2);
                await Navigation.PushPopupAsync(dialog);

                // Runs for each confirmed quantity. It logs a summary line in the scan frame,
                // hands a value to DoGetObjectValue at once, then clears the article and quantity
                // so the next scan starts empty. Example: quantity 3 of an article with unit text
                // pcs and number 4711 gives "3 pcs 4711", followed by the article's rich_text_id1
                // on a new line.
                dialog.DoGetQuantity = (quantity) =>
                {
                    m_Quantity.SetTextValue(quantity.ToString());
                    var scanResult = quantity.ToString() + " " + m_ArticleObject.article_unit_id?.unit_text + " " + m_ArticleObject.number + "\n" + m_ArticleObject.rich_text_id1;
                    m_ArticleScanFrame.AddLine("control_article.png", scanResult);
                    m_ArticleScanFrame.ShowFrameContent();
                    DoGetObjectValue?.Invoke(GetObjectValue());
                    UserDialogs.ShowSuccess(TranslationType.SavingCompleted);
                    m_ArticleObject = null;
                    m_Quantity.SetTextValue(string.Empty);
                };
            }
            else
            {
                // No match: the raw code becomes the free article's number and description.
                m_ArticleObject = null;
                m_ArticleNr.SetTextValue(articleNr);
                m_Description.SetEditorText(articleNr);
            }

            // Always returns true; the result only lets callers await the lookup.
            return true;
        }

        /// <summary>
        /// Overload for callers that preset the description; withScann shows or hides the scan
        /// frame.
        /// </summary>
        public void SetArticleValues(string articleNr, bool withScann)
        {
            m_Description.SetEditorText(articleNr);
            m_ArticleObject = null;
            m_ArticleScanFrame.IsVisible = withScann;
        }

        private async void OnSaveButtonClicked()
        {
            // Checks run in a fixed order, and the first failing one shows its message and stops
            // the save.
            if (string.IsNullOrEmpty(m_Description.GetEditorText()))
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.MsgMissingValue) + ": " + TranslationManager.GetTranslation(TranslationType.Description), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }
            // Only a parsed value of exactly zero is rejected here; negative quantities pass this
            // check.
            if(m_Quantity.GetDoubleValue() == 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.MsgAmountNotZero), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }
            // The unit counts as missing while the picker still shows its NotSelected placeholder
            // text.
            if(m_Unit.GetSelectedText() == TranslationManager.GetTranslation(TranslationType.NotSelected))
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.MsgMissingValue) + ": " + TranslationManager.GetTranslation(TranslationType.Unit), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }
            // Example: a base-price quantity of 0 or -1 is refused, while 1 passes.
            if(m_PriceUnit.GetIntValue() <= 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.Quantity_Base_Price_NotNull), TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            // The value is handed back and the page closed only after all checks pass.
            DoGetObjectValue?.Invoke(GetObjectValue());
            PopPage();
        }

        private async void OnDeleteButtonClicked()
        {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Delete), TranslationManager.GetTranslation(TranslationType.QuestionDelete), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No)))
            {
                DoDeleteStatus?.Invoke();
            }
            // The page is closed whether or not the user confirmed deletion.
            PopPage();
        }
    }
}

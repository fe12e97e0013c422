/*
 * Edits one article booking that links an incident to a stock. It lists the booking's positions
 * and adds new ones from a stock selection list, a camera image or a barcode scan. Each position's
 * quantity can be changed or the position deleted, and the booking can be closed ("booked") or
 * reopened for correction. Every change is written to the repository inside a write transaction
 * and then followed by RenderArticleList. That method reloads the positions from the repository
 * and rebuilds both the visible rows and the in-memory list that the add handlers use to merge
 * duplicates. The booking itself is stored lazily by SaveIfNew before its first position is saved,
 * and OnPageClose reports through IsNewOrDeletedObject whether anything was created, reopened or
 * deleted.
 */
using Rg.Plugins.Popup.Extensions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Calnotor.ERP.Shared;
using static DorveRio.Repositories.RepositoryItem;

namespace DorveRio.Ui.Pages
{
    public class ArticleBookingPage : TELRIRIXFooterContentPage
    {
        /// <summary>
        /// Incident the booking belongs to; every new position gets it as dest_ref_id, and its
        /// number is shown in the first selector.
        /// </summary>
        private Do.c_incident m_CIncidentObject;
        /// <summary>
        /// Stock that article selection and barcode lookup search in; for an existing booking the
        /// constructor replaces it with the booking's own src_ref_id.
        /// </summary>
        private Do.stock m_StockObject;
        /// <summary>
        /// Booking being edited; closed_state decides which toolbar and header buttons exist and
        /// whether rows are editable, while IsManaged tells whether it is already stored in the
        /// repository.
        /// </summary>
        private Do.article_booking m_BookingObject;

        /// <summary>
        /// Frame that holds one row per position; its add and scan header buttons are only added
        /// while the booking is open.
        /// </summary>
        private TELRIRIXHeaderControlFrame m_ArticleListFrame;

        /// <summary>
        /// Positions currently displayed, rebuilt from the repository by RenderArticleList; the
        /// stock and scan add paths search it to raise an existing position's quantity instead of
        /// creating a second row for the same article.
        /// </summary>
        private List<Do.article_booking_pos> m_ArticleBookingPosList;

        /// <summary>
        /// Called on every disappearance of the page with the current value of
        /// IsNewOrDeletedObject.
        /// </summary>
        public Action<bool> OnPageClose;

        /// <summary>
        /// Without a booking argument, GetOrCreateArticleBooking supplies one for the incident and
        /// stock; it may not be stored yet, which the rest of the page checks through IsManaged.
        /// </summary>
        public ArticleBookingPage(Do.c_incident obj, Do.stock stockobj, Do.article_booking bookingobj = null)
        {
            m_CIncidentObject = obj;
            m_StockObject = stockobj;
            m_BookingObject = bookingobj;
            if (m_BookingObject == null)
            {
                m_BookingObject = ArticleBooking.GetOrCreateArticleBooking(m_CIncidentObject, m_StockObject);
            }
            else
            {
                // The booking's own source stock wins over the stockobj argument, so stock
                // selection and scanning search the stock the booking was made from.
                m_StockObject = bookingobj.src_ref_id;
            }

            m_ArticleBookingPosList = new List<Do.article_booking_pos>();

            // The frame is created empty here with a show/hide button; rows are filled in later by
            // RenderArticleList.
            m_ArticleListFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.GoodsMovement_ArticleList), null, true);
            m_ArticleListFrame.SetShowHideButton();

            // The toolbar is built in the constructor from the closed_state at that moment;
            // OnCorrectionClicked later rebuilds it by hand when a booking is reopened.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.ArticleBookingTitle));
            RenderToolbar();
        }

        /// <summary>
        /// Called once, from the first OnAppearing. It fills the list first and then stacks the
        /// incident selector, the stock selector and the list frame into the page content.
        /// </summary>
        public override void RenderPage()
        {
            RenderArticleList();

            TELRIRIXSelectListObjectLayout<Do.c_incident> citem = new TELRIRIXSelectListObjectLayout<Do.c_incident>(TranslationManager.GetTranslation(TranslationType.Incidents_NumberLabel), TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Edit), "", true);
            citem.SetToUnEnabled(false, false); //To Click functionality
            citem.SetSelectedObject(m_CIncidentObject, m_CIncidentObject.number);
            TELRIRIXSelectListObjectLayout<Do.stock> item = new TELRIRIXSelectListObjectLayout<Do.stock>(TranslationManager.GetTranslation(TranslationType.Incidents_Stock), TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Edit), TranslationManager.GetTranslation(TranslationType.Incidents_Stock), true);
            item.SetToUnEnabled(false, false); //To Click functionality
            // The stock shown comes from the booking rather than from m_StockObject; for an
            // existing booking both are the same object because of the constructor.
            item.SetSelectedObject(m_BookingObject.src_ref_id, m_BookingObject.src_ref_id.name);

            // Only an open booking gets the add and scan buttons; a closed one shows a read-only
            // list until OnCorrectionClicked adds them.
            if (m_BookingObject.closed_state == ClosedStateType.NormalOpen)
            {
                // Tapping the add image goes through ShowSelectArticleKind, which either offers
                // three sources or goes straight to stock selection.
                m_ArticleListFrame.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Add)).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        ShowSelectArticleKind();
                    }),
                });

                // The scan button added next to it starts ShowAddScanArticle.
                ScanLayout.AddScanButtonLayout(m_ArticleListFrame, ShowAddScanArticle);
            }

            m_ContentFrame.Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    citem,
                    item,
                    m_ArticleListFrame
                }
            };

            TimeRenderPage();
        }

        /// <summary>
        /// Covers three cases: an open booking gets a book button, plus a delete button only if it
        /// is already stored; a booking that is not open and has id 0 gets a correction button; any
        /// other booking gets no toolbar item. Example: a closed booking with id 0 shows only the
        /// correction button.
        /// </summary>
        public override void RenderToolbar()
        {
            if (m_BookingObject.closed_state == ClosedStateType.NormalOpen)
            {
                if (m_BookingObject.IsManaged)
                {
                    m_DeleteToolBarItem.Clicked += OnDeleteButtonClicked;
                    ToolbarItems.Add(m_DeleteToolBarItem);
                }

                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Book), "control_book.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
            }
            else if (m_BookingObject.id == 0L)
            {
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Book), "control_correct.png", OnCorrectionClicked, ToolbarItemOrder.Primary, 1));
            }
        }

        /// <summary>
        /// Stores the booking only when it is not yet managed, so the positions saved next can
        /// reference it; it also sets IsNewOrDeletedObject. Every add path calls it before opening
        /// its own write transaction, because it opens and commits a separate one itself.
        /// </summary>
        private void SaveIfNew()
        {
            if (!m_BookingObject.IsManaged)
            {
                IsNewOrDeletedObject = true;
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.SaveObj(m_BookingObject);
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Shows an info alert and stops when the frame has no rows (item count 0 or less).
        /// Otherwise it asks for confirmation and, on yes, marks the booking Closed, saves it and
        /// leaves the page.
        /// </summary>
        private async void OnSaveButtonClicked()
        {
            if (m_ArticleListFrame.GetItemCount() <= 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Note_Info),
                    TranslationManager.GetTranslation(TranslationType.GoodsMovement_InsertItems),
                    TranslationManager.GetTranslation(TranslationType.MessageBox_OK));

                return;
            }

            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Note),
                TranslationManager.GetTranslation(TranslationType.Incidents_BookLines),
                TranslationManager.GetTranslation(TranslationType.MessageBox_Yes),
                TranslationManager.GetTranslation(TranslationType.MessageBox_No)))
            {
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    // Setting Closed inside the transaction is what makes later item taps return
                    // early and removes the editing controls on the next render.
                    m_BookingObject.closed_state = ClosedStateType.Closed;
                    CommonSettings.DbRepository.SaveObj(m_BookingObject);
                    trans.Commit();
                }

                PopPage();
            }
        }

        /// <summary>
        /// Reopens a booking after confirmation. It sets closed_state back to NormalOpen, saves it,
        /// and then recreates by hand the toolbar and header buttons that RenderToolbar and
        /// RenderPage give an open booking.
        /// </summary>
        private async void OnCorrectionClicked()
        {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Note),
                TranslationManager.GetTranslation(TranslationType.Incidents_CorrectBookingLines),
                TranslationManager.GetTranslation(TranslationType.MessageBox_Yes),
                TranslationManager.GetTranslation(TranslationType.MessageBox_No)))
            {
                // The toolbar is cleared first so the correction button disappears before the
                // open-state buttons are added.
                ToolbarItems.Clear();
                using (var trans = CommonSettings.DbRepository.BeginWrite())
                {
                    m_BookingObject.closed_state = ClosedStateType.NormalOpen;
                    CommonSettings.DbRepository.SaveObj(m_BookingObject);
                    trans.Commit();
                }

                m_DeleteToolBarItem.Clicked += OnDeleteButtonClicked;
                ToolbarItems.Add(m_DeleteToolBarItem);
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Book), "control_book.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));

                // Unlike the add button made in RenderPage, this one goes straight to stock
                // selection without offering the source choice.
                m_ArticleListFrame.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Add)).GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        ShowAddStockArticle();
                    }),
                });

                ScanLayout.AddScanButtonLayout(m_ArticleListFrame, ShowAddScanArticle);

                // Reopening counts as a change for OnPageClose.
                IsNewOrDeletedObject = true;

                // Rows are rebuilt so they become editable, because AddLine's editable flag is
                // taken from the now open closed_state.
                RenderArticleList();
            }
        }

        /// <summary>
        /// After confirmation, loads the booking's positions through GetArticlePos with true. It
        /// removes them and then the booking in one write transaction, clears the cache, flags the
        /// change and leaves the page.
        /// </summary>
        private async void OnDeleteButtonClicked(object sender, EventArgs args)
        {
            // Get OK on dialog
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Note),
                TranslationManager.GetTranslation(TranslationType.MessageBox_DeleteNote),
                TranslationManager.GetTranslation(TranslationType.MessageBox_Yes),
                TranslationManager.GetTranslation(TranslationType.MessageBox_No)))
            {

                var delObj = ArticleBookingPos.GetArticlePos(m_BookingObject, true).ToList();
                if (delObj != null)
                {
                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (var item in delObj)
                        {
                            CommonSettings.DbRepository.Remove(item);
                        }
                        // The booking is removed after its positions, inside the same transaction.
                        CommonSettings.DbRepository.Remove(m_BookingObject);
                        trans.Commit();
                    }
                    m_ArticleBookingPosList.Clear();
                    IsNewOrDeletedObject = true;
                    PopPage();
                }
            }
        }

        /// <summary>
        /// Only the professional or enterprise feature level gets a popup offering stock article,
        /// image or scan; any other level opens stock selection directly.
        /// </summary>
        private void ShowSelectArticleKind()
        {
            if (CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
            {

                // Each key is both the shown text and the value matched in the switch below, so
                // renaming an entry means changing both places; every key carries -1.
                var selDialog = new StringListDialog(new Dictionary<string, int>()
                {
                    { "Lagerartikel", -1 },
                    { "Artikelbild", -1 },
                    { "Artikel scannen", -1 },
                }, false, TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Note_Question) + ": Artikel Quelle");

                Navigation.PushPopupAsync(selDialog, true);

                // The handler is attached after the popup is pushed and is only called once the
                // user picks an entry.
                selDialog.SelectedText = (string txt) =>
                {
                    switch (txt)
                    {
                        case "Lagerartikel":
                            ShowAddStockArticle();
                            break;
                        case "Artikelbild":
                            ShowAddArticleImage();
                            break;
                        case "Artikel scannen":
                            ShowAddScanArticle();
                            break;
                        default:
                            break;
                    }
                };
            }
            else
            {
                ShowAddStockArticle();
            }
        }

        /// <summary>
        /// Opens a multi-select list of stock positions of m_StockObject. When that page closes
        /// with at least one selection, it stores the booking if new and merges each selection in
        /// one transaction. If nothing is selected, no change is made.
        /// </summary>
        private void ShowAddStockArticle()
        {
            SelectListPage<Do.stock_pos> select_page = new SelectListPage<Do.stock_pos>(TranslationManager.GetTranslation(TranslationType.GoodsMovement_SelectArticle), Repositories.RepositoryItem.StockPos, StockPosTemplate.GetTemplate(true, false), true, true, true, m_StockObject);
            PushPage(select_page);

            select_page.PageClose = () =>
            {
                if (select_page.SelectedObjects.Count > 0)
                {
                    SaveIfNew();

                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (var pos_item in select_page.SelectedObjects)
                        {
                            // A selection is merged only into a plain position: same article, no
                            // image and not scanned. Example: the cache holds 2 of article A and A
                            // is selected with 3, so that row becomes 5 instead of a new row. The
                            // quantity changes inside the write transaction without a SaveObj
                            // call, in the same way as the quantity edits in the item handlers.
                            var item = m_ArticleBookingPosList.Find(x => x.article_id != null && x.article_id.Equals(pos_item.Item.article_id) && x.image_data == null && !x.is_scanned);
                            if (item != null)
                            {
                                item.quantity += pos_item.Quantity;
                            }
                            else
                            {
                                // A new position records the stock position as its source and the
                                // incident as its destination, both under the booking's
                                // src_ref_db.
                                Do.article_booking_pos abp = new Do.article_booking_pos()
                                {
                                    article_booking_id = m_BookingObject,
                                    company_id = m_BookingObject.company_id,
                                    quantity = pos_item.Quantity,
                                    article_id = pos_item.Item.article_id,
                                    src_pos_ref_db = m_BookingObject.src_ref_db,
                                    src_pos_ref_table = "stock_pos",
                                    src_pos_ref_id = pos_item.Item,
                                    dest_ref_db = m_BookingObject.src_ref_db,
                                    dest_ref_table = "c_incident",
                                    dest_ref_id = m_CIncidentObject,
                                    image_data = null,
                                    is_scanned = false,
                                };

                                CommonSettings.DbRepository.SaveObj(abp);
                                // Adding the new position to the cache lets a later selection of
                                // the same article in the same batch merge into it.
                                m_ArticleBookingPosList.Add(abp);
                            }
                        }
                        trans.Commit();
                    }
                    RenderArticleList();
                }
            };
        }

        /// <summary>
        /// Adds a position that holds a photo instead of an article. The number of existing image
        /// positions, 0 while the booking is not stored, is passed to the camera page together with
        /// the incident.
        /// </summary>
        private void ShowAddArticleImage()
        {
            int count = 0;
            if (m_BookingObject.IsManaged)
            {
                count = ArticleBookingPos.GetArticleImagePos(m_BookingObject).Count();
            }
            CameraProvider dialog = new CameraProvider(m_CIncidentObject, count);

            PushPage(dialog);

            dialog.DoGetImageSource = async (Stream image) =>
            {
                // The quantity dialog starts at 1 and allows 0.01 up to 999999.
                QuantityInputDialog qtyDialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GoodsMovement_Quantity), 1, false, 0.01, 999999, null);
                await Navigation.PushPopupAsync(qtyDialog, true);
                // The booking is stored only once a quantity is entered, so cancelling the dialog
                // leaves an unsaved booking unsaved.
                qtyDialog.DoGetQuantity = (double quantity) =>
                {
                    SaveIfNew();
                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                    {
                        // Image positions have no article and no source stock position and are
                        // never merged, so each photo becomes its own row.
                        Do.article_booking_pos abp = new Do.article_booking_pos()
                        {
                            article_booking_id = m_BookingObject,
                            company_id = m_BookingObject.company_id,
                            quantity = quantity,
                            article_id = null,
                            src_pos_ref_db = m_BookingObject.src_ref_db,
                            src_pos_ref_table = "stock_pos",
                            src_pos_ref_id = null,
                            dest_ref_db = m_BookingObject.src_ref_db,
                            dest_ref_table = "c_incident",
                            dest_ref_id = m_CIncidentObject,
                            image_data = Utils.MergeStreamToByteArray(image),
                            is_scanned = false,
                        };

                        CommonSettings.DbRepository.SaveObj(abp);

                        trans.Commit();
                    }
                    RenderArticleList();
                };
            };
        }

        /// <summary>
        /// Callback given to FindAndSaveStockPosArticle. A null stock position means the scanned
        /// text matched nothing, and an alert shows that text. Otherwise a scanned position with
        /// quantity 1 is prepared, and a quantity dialog (minimum 1, maximum 999999) showing the
        /// article's serial number text decides how much is booked.
        /// </summary>
        private async void SaveScanArticle(Do.stock_pos stockPosObj, string scanText)
        {
            if (stockPosObj != null)
            {
                Do.article_booking_pos item = new Do.article_booking_pos
                {
                    article_booking_id = m_BookingObject,
                    company_id = m_BookingObject.company_id,
                    quantity = 1,
                    article_id = stockPosObj.article_id,
                    src_pos_ref_db = m_BookingObject.src_ref_db,
                    src_pos_ref_table = "stock_pos",
                    src_pos_ref_id = stockPosObj,
                    dest_ref_db = m_BookingObject.src_ref_db,
                    dest_ref_table = "c_incident",
                    dest_ref_id = m_CIncidentObject,
                    image_data = null,
                    is_scanned = true,
                };
                var qtyDialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GoodsMovement_Quantity), item.quantity, true, 1, 999999, null);
                qtyDialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Incidents_SerialNumber), item.article_id.rich_text_id2);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(qtyDialog, true);
                qtyDialog.DoGetQuantity = (double qty) =>
                {
                    SaveIfNew();
                    using (var trans = CommonSettings.DbRepository.BeginWrite())
                    {
                        // Only scanned positions of the same article without an image are merged,
                        // so scanned and stock-selected quantities of one article stay in separate
                        // rows.
                        var existingItem = m_ArticleBookingPosList.Find(x => x.article_id != null && x.article_id.Equals(stockPosObj.article_id) && x.image_data == null && x.is_scanned);
                        if (existingItem != null)
                        {
                            existingItem.quantity += qty;
                        }
                        else
                        {
                            // The prepared position is saved only when no scanned position of that
                            // article exists yet, with the entered quantity replacing its initial
                            // 1.
                            item.quantity = qty;
                            CommonSettings.DbRepository.SaveObj(item);
                            m_ArticleBookingPosList.Add(item);
                        }
                        trans.Commit();
                    }
                    RenderArticleList();
                };
            }
            else
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.MessageBox_Title_Note),
                    scanText + "\n" + TranslationManager.GetTranslation(TranslationType.ArticleReceiption_SaveCancelMessage), TranslationManager.GetTranslation(TranslationType.MessageBox_OK));
            }
        }

        /// <summary>
        /// On UWP, it awaits ScanUWPAsync and then assigns the UWPScan callback, which receives the
        /// text later. On other platforms, it awaits the scanned text directly and ignores a null
        /// or empty result, for example when scanning is cancelled.
        /// </summary>
        private async void ShowAddScanArticle()
        {
            if (CommonSettings.IsUWP)
            {
                await ScannerProvider.ScanUWPAsync();
                ScannerProvider.UWPScan = (string txt) =>
                {
                    ArticleScan.FindAndSaveStockPosArticle(this, m_StockObject, SaveScanArticle, txt);
                };
            }
            else
            {
                string result = await ScannerProvider.ScanAsync();
                if (!string.IsNullOrEmpty(result))
                {
                    ArticleScan.FindAndSaveStockPosArticle(this, m_StockObject, SaveScanArticle, result);
                }
            }
        }

        /// <summary>
        /// Empties both the cache and the frame. If the booking is stored, it reloads the positions
        /// and adds each one to the cache with one row per kind: plain article, image or scanned.
        /// Each row's BindingContext holds its position so the tap handlers can read it back, and
        /// rows are editable only while the booking is open.
        /// </summary>
        private void RenderArticleList()
        {

            m_ArticleBookingPosList.Clear();
            m_ArticleListFrame.ClearContent();

            if (m_BookingObject.IsManaged)
            {
                // Sorting by create_date keeps rows in the order they were added across rebuilds.
                var dto = ArticleBookingPos.GetArticleListPos(m_BookingObject).OrderBy(a => a.create_date);
                if (dto.Any())
                {

                    foreach (var item in dto)
                    {
                        m_ArticleBookingPosList.Add(item);

                        if (item.image_data == null && !item.is_scanned)
                        {
                            // Row text is quantity, unit and article number, then rich_text_id1 on
                            // a second line. Example: quantity 5, unit "pcs", number "A1" gives "5
                            // pcs A1". A missing unit leaves an empty gap because of the
                            // null-conditional access.
                            StackLayout stackLayout = m_ArticleListFrame.AddLine("control_article.png", item.quantity.ToString() + " " + item.article_id.article_unit_id?.unit_text + " " + item.article_id.number + "\n" + item.article_id.rich_text_id1, m_BookingObject.closed_state == ClosedStateType.NormalOpen);
                            stackLayout.BindingContext = item;
                            stackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                            {
                                Command = new Command(() =>
                                {
                                    OnArticleListItemClicked(stackLayout, null);
                                }),
                            });
                        }
                        else if (item.image_data != null && !item.is_scanned)
                        {
                            // Image rows show fixed text; the picture itself only appears in the
                            // edit dialog.
                            StackLayout stackLayout = m_ArticleListFrame.AddLine("control_camera.png", item.quantity.ToString() + " Stück\nDas Bild wird im Programm angezeigt", m_BookingObject.closed_state == ClosedStateType.NormalOpen);
                            stackLayout.BindingContext = item;
                            stackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                            {
                                Command = new Command(() =>
                                {
                                    OnArticleImageItemClicked(stackLayout, null);
                                }),
                            });
                        }
                        else if (item.image_data == null && item.is_scanned)
                        {
                            StackLayout stackLayout = m_ArticleListFrame.AddLine("menu_barcode.png", item.quantity.ToString() + " " + item.article_id.article_unit_id?.unit_text + " " + item.article_id.number + "\n" + item.article_id.rich_text_id1, m_BookingObject.closed_state == ClosedStateType.NormalOpen);
                            stackLayout.BindingContext = item;
                            stackLayout.GestureRecognizers.Add(new TapGestureRecognizer()
                            {
                                Command = new Command(() =>
                                {
                                    OnArticleScanItemClicked(stackLayout, null);
                                }),
                            });
                        }
                    }

                    // The frame content is only shown when at least one position exists.
                    m_ArticleListFrame.ShowFrameContent();
                }
            }
        }

        /// <summary>
        /// Ignores taps while the booking is unsaved or closed. Otherwise it opens a quantity
        /// dialog with the current quantity (minimum 0.01) and the serial number text. A new
        /// quantity is written in a transaction and a delete removes the position; both re-render,
        /// which also refreshes the cache.
        /// </summary>
        private async void OnArticleListItemClicked(StackLayout layout, object p)
        {
            if (!m_BookingObject.IsManaged || m_BookingObject.closed_state == ClosedStateType.Closed)
            {
                return;
            }

            if (layout != null)
            {
                Do.article_booking_pos item = (Do.article_booking_pos)layout.BindingContext;
                if (item != null)
                {
                    QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GoodsMovement_Quantity), item.quantity, true, 0.01, 999999, null);
                    dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Incidents_SerialNumber), item.article_id.rich_text_id2);
                    await Navigation.PushPopupAsync(dialog, true);
                    dialog.DoGetQuantity = (double quantity) =>
                    {
                        using (var trans = CommonSettings.DbRepository.BeginWrite())
                        {
                            item.quantity = quantity;
                            trans.Commit();
                        }
                        RenderArticleList();
                    };
                    dialog.DoDeleteItem = (bool deleted) =>
                    {
                        if (deleted)
                        {
                            using (var trans = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(item);
                                trans.Commit();
                            }
                            RenderArticleList();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Same flow as for plain rows, but it shows a 128 by 128 preview decoded from image_data
        /// and allows a minimum quantity of 1.
        /// </summary>
        private async void OnArticleImageItemClicked(StackLayout layout, object p)
        {
            if (!m_BookingObject.IsManaged || m_BookingObject.closed_state == ClosedStateType.Closed)
            {
                return;
            }

            if (layout != null)
            {
                Do.article_booking_pos item = (Do.article_booking_pos)layout.BindingContext;
                if (item != null)
                {
                    var image = item.image_data.MergeByteArrayToImage().Source;
                    // When decoding gives no image source, the camera icon is shown instead.
                    if (image == null) image = ImageSource.FromFile("control_camera.png");
                    StackLayout dialogCustomLayout = new StackLayout
                    {
                        Children =
                        {
                            new Image(){Source = image, HeightRequest = 128,WidthRequest = 128}
                        }
                    };
                    QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GoodsMovement_Quantity), item.quantity, true, 1, 999999, dialogCustomLayout);
                    await Navigation.PushPopupAsync(dialog, true);
                    dialog.DoGetQuantity = (double quantity) =>
                    {
                        using (var trans = CommonSettings.DbRepository.BeginWrite())
                        {
                            item.quantity = quantity;
                            trans.Commit();
                        }
                        RenderArticleList();
                    };
                    dialog.DoDeleteItem = (bool deleted) =>
                    {
                        if (deleted)
                        {
                            using (var trans = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(item);
                                trans.Commit();
                            }
                            RenderArticleList();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Same flow as for plain rows, with a minimum quantity of 1 for scanned positions.
        /// </summary>
        private async void OnArticleScanItemClicked(StackLayout layout, object p)
        {
            if (!m_BookingObject.IsManaged || m_BookingObject.closed_state == ClosedStateType.Closed)
            {
                return;
            }

            if (layout != null)
            {
                Do.article_booking_pos item = (Do.article_booking_pos)layout.BindingContext;
                if (item != null)
                {
                    QuantityInputDialog dialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.GoodsMovement_Quantity), item.quantity, true, 1, 999999, null);
                    dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Incidents_SerialNumber), item.article_id.rich_text_id2);
                    await Navigation.PushPopupAsync(dialog, true);
                    dialog.DoGetQuantity = (double quantity) =>
                    {
                        using (var trans = CommonSettings.DbRepository.BeginWrite())
                        {
                            item.quantity = quantity;
                            trans.Commit();
                        }
                        RenderArticleList();
                    };
                    dialog.DoDeleteItem = (bool deleted) =>
                    {
                        if (deleted)
                        {
                            using (var trans = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(item);
                                trans.Commit();
                            }
                            RenderArticleList();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Makes RenderPage run only on the first appearance, so coming back from pushed pages such
        /// as the selection list or the camera does not build the content again.
        /// </summary>
        private bool m_IsRendered;
        /// <summary>
        /// Set when the booking is first stored, reopened or deleted, and never reset.
        /// </summary>
        private bool IsNewOrDeletedObject = false;

        protected override void OnAppearing()
        {
            if (!m_IsRendered)
            {
                RenderPage();
                m_IsRendered = true;
            }
            base.OnAppearing();
        }

        /// <summary>
        /// Runs on every disappearance, not only on close, so OnPageClose can be called more than
        /// once with the flag's value at that moment.
        /// </summary>
        protected override void OnDisappearing()
        {
            OnPageClose?.Invoke(IsNewOrDeletedObject);
            base.OnDisappearing();
        }
    }
}

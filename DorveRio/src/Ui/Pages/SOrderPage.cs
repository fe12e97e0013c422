/*
 * Shows and edits one supplier order (s_order) for a given incident and supplier, with its
 * positions listed in a collapsible article frame. The constructor picks the order: the one passed
 * in, else an open one from SOrderRepository, else a new object that is not stored yet. Each way
 * of adding positions (article master data, boq_pos positions, individual positions, scanning)
 * opens a page or dialog. Its callback first stores the order through SaveIfNew, then writes
 * positions in a write transaction, then calls RenderArticleList to rebuild the frame and refill
 * the two lookup lists that SaveSOrderPos uses to merge quantities. The order's closed_state
 * decides which toolbar items and editable controls appear: saving closes the order, correcting
 * reopens it, and deleting removes it with its positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Component.Layout;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Pages.Tile;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Utilities.HelpClass;
using DorveRio.BaseObjects.Translation;
using Xamarin.Forms;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using Realms;

namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// Page for a single s_order. IsNewOrDeletedObject collects whether the order was created,
    /// closed, reopened or deleted, and OnPageClose passes it on when the page disappears.
    /// </summary>
    public class SOrderPage : TELRIRIXFooterContentPage
    {
        #region Constructors

        /// <summary>
        /// When sorderObject is omitted or null, an open order is looked up for the incident and
        /// supplier. If none exists, the controls show the not-available text and a new s_order is
        /// built with company, incident and opened state, but without supplier_id. That object is
        /// not managed, so the immediate-save handlers skip it until SaveIfNew replaces it with a
        /// stored one.
        /// </summary>
        public SOrderPage(c_incident cincidentObject, supplier supplierObj, s_order sorderObject = null)
        {
            m_CIncidentObject = cincidentObject;
            m_SupplierObject = supplierObj;
            m_SOrder = sorderObject;

            // The picker is filled with the display string of every ModeOfShipmentType value. The
            // same strings are mapped back to the enum by HelperClass.GetModeOfShipmentType when
            // saving, so the two helpers must stay inverse to each other.
            m_ModeOfShipment = new TELRIRIXStringPickerLayout(TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXStringPicker_ModeOfShipment), TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXStringPicker_ModeOfShipment), true);
            m_ModeOfShipment.HasSelected += ModeOfShipmentChanged;
            foreach (var value in Enums.Enumerate<ModeOfShipmentType>())
            {
                m_ModeOfShipment.AddText(HelperClass.GetStringModeOfShipmentType(value));
            }

            m_IsCallOrder = new TELRIRIXCheckBoxLayout(TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXCheckBox_IsCallOrder), null);
            m_IsCallOrder.OnBoxClicked += IsCallOrderClicked;

            m_SupplierArticleFrame = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXHeaderControlFrame_Article), null, true);
            m_SupplierArticleFrame.SetShowHideButton();

            // Both lists stay empty until RenderArticleList runs. They hold the positions last
            // drawn in the frame, non-scanned and scanned, and SaveSOrderPos uses them to find a
            // position to merge into.
            m_SOrderPosList = new List<s_order_pos>();
            this.m_SOrderScannPosList = new List<s_order_pos>();

            if (m_SOrder == null)
            {
                m_SOrder = SOrderRepository.GetOpenSOrder(m_CIncidentObject, m_SupplierObject);
            }

            // This covers both a passed-in order and one found by the repository, and shows the
            // stored values in the controls.
            if (m_SOrder != null)
            {
                m_ModeOfShipment.SetText(HelperClass.GetStringModeOfShipmentType(m_SOrder.mode_of_shipment));
                m_IsCallOrder.SetCheckedValue(m_SOrder.is_call_order);
            }
            else
            {
                m_ModeOfShipment.SetText(TranslationManager.GetTranslation(TranslationType.OrderPage_ModeOfShipment_NotAvailable));

                m_SOrder = new s_order()
                {
                    company_id = m_CIncidentObject.company_id,
                    commission_c_incident_id = m_CIncidentObject,
                    closed_state = ClosedStateType.opened,
                };
            }

            // SetToEnable and RenderToolbar both read m_SOrder.closed_state, so they must run only
            // after m_SOrder has been set above.
            SetToEnable();

            RenderTitle(TranslationManager.GetTranslation(TranslationType.SupplierArticlePage_Title));
            RenderToolbar();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Runs on first appearance and again after a correction. It reassigns
        /// m_ContentFrame.Content as a whole, while the same picker, checkbox and article frame
        /// instances are put back into the new StackLayout.
        /// </summary>
        public override void RenderPage()
        {
            // Filling the article frame before it is placed in the layout means the frame already
            // holds its lines when the content is shown.
            RenderArticleList();

            var incidentLayout = new TELRIRIXSelectListObjectLayout<c_incident>(TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXSelectListPicker_Incident), 
                TranslationManager.GetTranslation(TranslationType.Common_None), "", true);
            // Incident and supplier are fixed for this page, so both selectors only display the
            // objects passed to the constructor.
            incidentLayout.SetToUnEnabled(false, false);
            incidentLayout.SetSelectedObject(m_CIncidentObject, m_CIncidentObject.number);

            var supplierLayout = new TELRIRIXSelectListObjectLayout<supplier>(TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXSelectList_Supplier),
                TranslationManager.GetTranslation(TranslationType.Common_None), 
                TranslationManager.GetTranslation(TranslationType.OrderPage_TELRIRIXSelectList_Supplier), 
                true);
            // The supplier's display text comes from address_id.name, so the supplier passed in
            // must have an address.
            supplierLayout.SetSelectedObject(m_SupplierObject, m_SupplierObject.address_id.name);
            supplierLayout.SetToUnEnabled(false, false);

            m_ContentFrame.Content = new StackLayout()
            {
                Spacing = 1,
                Children =
                {
                    incidentLayout, supplierLayout,
                    m_ModeOfShipment, m_IsCallOrder,
                    m_SupplierArticleFrame,
                },
            };

            TimeRenderPage();
        }

        /// <summary>
        /// An opened order gets Save, and also Delete once it is managed, because an unsaved order
        /// has nothing to delete. A closed order gets a correction item, but only while its id is
        /// 0; any other id leaves the toolbar empty. OnCorrectionClicked clears ToolbarItems before
        /// calling this again.
        /// </summary>
        public override void RenderToolbar()
        {
            if (this.m_SOrder.closed_state == ClosedStateType.opened)
            {
                if (m_SOrder.IsManaged)
                {
                    m_DeleteToolBarItem.Clicked += OnDeleteButtonClicked;
                    ToolbarItems.Add(m_DeleteToolBarItem);
                }

                // The trailing arguments place this item in the primary area with priority 1. The
                // correction item below uses priority 0.
                ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Save), "control_book.png", OnSaveButtonClicked, ToolbarItemOrder.Primary, 1));
            }
            else
            {
                if (this.m_SOrder.id == 0)
                {
                    ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Save), "control_correct.png", OnCorrectionClicked, ToolbarItemOrder.Primary, 0));
                }
            }
        }

        /// <summary>
        /// Every add callback calls this before it opens its own write transaction, so the two
        /// transactions never overlap. If the order is not managed, the unsaved object from the
        /// constructor is dropped and replaced by FindOrCreateObject's result, and the page is
        /// flagged as having a new object.
        /// </summary>
        private void SaveIfNew()
        {
            if (!m_SOrder.IsManaged)
            {
                IsNewOrDeletedObject = true;
                this.m_SOrder = SOrderRepository.FindOrCreateObject(m_CIncidentObject, m_SupplierObject);
            }

            // This runs for existing orders as well, so the current checkbox and picker values are
            // written again on every add.
            using (var transaction = CommonSettings.DbRepository.BeginWrite())
            {
                this.m_SOrder.is_call_order = m_IsCallOrder.IsChecked;
                // This path stores the enum's ToString in mode_of_shipment_helper.
                // SaveFreeSOrderPos and OnSaveButtonClicked assign mode_of_shipment directly.
                this.m_SOrder.mode_of_shipment_helper = HelperClass.GetModeOfShipmentType(m_ModeOfShipment.GetSelectedText()).ToString();
                CommonSettings.DbRepository.SaveObj(m_SOrder);

                transaction.Commit();
            }
        }

        /// <summary>
        /// Switches the editable parts by closed_state. An opened order enables the picker and
        /// checkbox, shows the frame's add button, adds a scan button, and adds an add image that
        /// opens ShowSelectArticleKind. A closed order disables the picker and checkbox and hides
        /// the add button. The first argument of SetToUnEnabled is true for opened and false for
        /// closed.
        /// </summary>
        private void SetToEnable()
        {
            if(m_SOrder.closed_state == ClosedStateType.opened)
            {
                m_ModeOfShipment.SetToUnEnabled(true, false);
                m_IsCallOrder.SetToUnEnabled(true, false);

                this.m_SupplierArticleFrame.ShowHideAddButton(true);
                ScanLayout.AddScanButtonLayout(this.m_SupplierArticleFrame, ShowAddScanArticle);
                var addArticleImage = this.m_SupplierArticleFrame.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.Common_Add));
                addArticleImage.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        ShowSelectArticleKind();
                    })

                });
            }
            else
            {
                m_ModeOfShipment.SetToUnEnabled(false, false);
                m_IsCallOrder.SetToUnEnabled(false, false);
                this.m_SupplierArticleFrame.ShowHideAddButton(false);
            }
        }

        /// <summary>
        /// Writes the picker value at once, but only when the order is already stored. For a new
        /// order nothing is written here, and SaveIfNew picks up the current selection when the
        /// first position is added.
        /// </summary>
        private void ModeOfShipmentChanged()
        {
            if(m_SOrder != null && m_SOrder.IsManaged)
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    this.m_SOrder.mode_of_shipment_helper = HelperClass.GetModeOfShipmentType(m_ModeOfShipment.GetSelectedText()).ToString();
                    CommonSettings.DbRepository.SaveObj(m_SOrder);

                    transaction.Commit();
                }

            }
        }

        /// <summary>
        /// Same rule as ModeOfShipmentChanged: the checkbox is written at once only for a managed
        /// order. Otherwise SaveIfNew or a save path copies IsChecked later.
        /// </summary>
        private void IsCallOrderClicked()
        {
            if (m_SOrder != null && m_SOrder.IsManaged)
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    this.m_SOrder.is_call_order = m_IsCallOrder.IsChecked;
                    CommonSettings.DbRepository.SaveObj(m_SOrder);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Adds quantity to an existing position for the same article, or else stores a new one. It
        /// changes stored objects without opening a transaction, so callers must already be inside
        /// one. The lookup lists reflect the last RenderArticleList, not positions added earlier in
        /// the same callback.
        /// </summary>
        private void SaveSOrderPos(article articleObj, double quantityValue, bool isScann = false)
        {
            // A scan first tries the scanned positions. If none matches, it falls through to the
            // non-scanned check below. Example: a manually added article with quantity 2 and a
            // scan of the same article with quantity 3 gives that manual position quantity 5, and
            // no scanned position is created.
            if ((isScann) && (this.m_SOrderScannPosList.Any(x => x.article_id.Equals(articleObj))))
            {
                var pos = this.m_SOrderScannPosList.Find(x => x.article_id.Equals(articleObj));
                pos.quantity += quantityValue;
                CommonSettings.DbRepository.SaveObj(pos);
            }
            else if (this.m_SOrderPosList.Any(x => x.article_id.Equals(articleObj)))
            {
                var pos = this.m_SOrderPosList.Find(x => x.article_id.Equals(articleObj));
                pos.quantity += quantityValue;
                CommonSettings.DbRepository.SaveObj(pos);
            }
            else
            {
                // New positions take their short text and price unit from the article, get type
                // sorder, and record whether they came from a scan. RenderArticleList uses
                // is_scanned to pick the icon and the lookup list.
                CommonSettings.DbRepository.SaveObj(new s_order_pos()
                {
                    company_id = m_SOrder.company_id,
                    s_order_id = m_SOrder,
                    article_id = articleObj,
                    quantity = quantityValue,
                    short_rich_text_id = articleObj.rich_text_id1,
                    price_unit = articleObj.price_unit,
                    pos_type = BoqPosType.sorder,
                    is_scanned = isScann,
                });
            }
        }

        /// <summary>
        /// Stores an individual position entered on FreeArticlePage. In its own transaction, it
        /// also writes supplier, call-order flag and mode of shipment onto the order. The new
        /// position has no article, and the entered buy_price is copied into list_buy_price,
        /// buy_price and sale_price alike.
        /// </summary>
        private void SaveFreeSOrderPos(s_order_pos sOrderPosObj)
        {
            var repository = CommonSettings.DbRepository;
            using (var transaction = repository.BeginWrite())
            {
                this.m_SOrder.supplier_id = m_SupplierObject;
                this.m_SOrder.is_call_order = m_IsCallOrder.IsChecked;
                this.m_SOrder.mode_of_shipment = HelperClass.GetModeOfShipmentType(m_ModeOfShipment.GetSelectedText());
                repository.SaveObj(m_SOrder);

                repository.SaveObj(new s_order_pos()
                {
                    company_id = m_SOrder.company_id,
                    s_order_id = m_SOrder,
                    article_id = null,
                    quantity = sOrderPosObj.quantity,
                    short_rich_text_id = sOrderPosObj.short_rich_text_id,
                    price_unit = sOrderPosObj.price_unit,
                    pos_type = sOrderPosObj.pos_type,
                    article_unit_id = sOrderPosObj.article_unit_id,
                    list_buy_price = sOrderPosObj.buy_price,
                    buy_price = sOrderPosObj.buy_price,
                    sale_price = sOrderPosObj.buy_price,
                });
                transaction.Commit();
            }
        }

        /// <summary>
        /// Offers four sources for new positions. The LV-Artikel entry carries the number of
        /// boq_pos found with the same search context that ShowAddPositionArticle uses, and the
        /// other three carry -1. The callback switches on the same literal keys, so the dictionary
        /// keys and the case labels must match exactly.
        /// </summary>
        private void ShowSelectArticleKind()
        {
            var selectWindow = new StringListDialog(
                new Dictionary<string, int>() {
                    { "Artikelstammdaten", -1 },
                    { "LV-Artikel", RepositoryItem.BoqPosArticle.Search(new SearchContext<boq_pos>()
                        {
                            AdditionalObj = m_CIncidentObject, 
                            Filters = new BoqPosArticleRepository.BoqPosArticleFilterContext()
                            {
                                WithSubPos = true,
                            }
                        })
                        .Count() }, 
                    { "Indiv. Artikelposition", -1 },
                    { "Artikel scannen", -1 },
                }, false, TranslationManager.GetTranslation(TranslationType.Common_Select) + ": Artikel Quelle");

            // The popup is pushed without awaiting it, and SelectedText is assigned right after.
            // Any key that matches no case does nothing.
            this.Navigation.PushPopupAsync(selectWindow);

            selectWindow.SelectedText = (txt) =>
            {
                switch (txt)
                {
                    case "Artikelstammdaten":
                        ShowAddSupplierArticle();
                        break;

                    case "LV-Artikel":
                        ShowAddPositionArticle();
                        break;

                    case "Indiv. Artikelposition":
                        ShowAddFreeArticle();
                        break;

                    case "Artikel scannen":
                        ShowAddScanArticle();
                        break;
                }
            };
        }

        /// <summary>
        /// Lets the user pick several boq_pos rows with quantities for this incident, including
        /// sub-positions. On close, SaveIfNew runs before the selection is read, so the order is
        /// stored even when SelectedObjects is empty.
        /// </summary>
        private void ShowAddPositionArticle()
        {
            var select_page = new SelectListPage<boq_pos>(this.Title + " / " + m_CIncidentObject.number, RepositoryItem.BoqPosArticle, BoqPosArticleTemplate.GetMultiSelectableBoqPosArticleTemplate, true, true, true,
                   new SearchContext<boq_pos>()
                   {
                       AdditionalObj = m_CIncidentObject,
                       Filters = new BoqPosArticleRepository.BoqPosArticleFilterContext()
                       {
                           WithSubPos = true
                       }
                   }
                );
            PushPage(select_page);
            select_page.PageClose = () =>
            {
                SaveIfNew();
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (WrappedSelection<boq_pos> boqPos in select_page.SelectedObjects)
                    {
                        // Rows without an article become individual positions (freesorder). Their
                        // price and price unit come from GetPosInfoFromParent through the out
                        // parameters, and that price fills all three price fields.
                        if (boqPos.Item.article_id == null)
                        {
                            double pos_price;
                            int price_unit;
                            RepositoryItem.BoqPosArticle.GetPosInfoFromParent(m_CIncidentObject, boqPos.Item, out pos_price, out price_unit);

                            CommonSettings.DbRepository.SaveObj(new s_order_pos()
                            {
                                company_id = m_SOrder.company_id,
                                s_order_id = m_SOrder,
                                article_id = null,
                                quantity = boqPos.Quantity,
                                short_rich_text_id = boqPos.Item.short_rich_text_id,
                                price_unit = price_unit,
                                pos_type = BoqPosType.freesorder,
                                article_unit_id = boqPos.Item.article_unit_id,
                                list_buy_price = pos_price,
                                buy_price = pos_price,
                                sale_price = pos_price
                            });
                        }
                        else
                        {
                            // Rows with an article go through SaveSOrderPos, so they merge into an
                            // existing non-scanned position for that article.
                            SaveSOrderPos(boqPos.Item.article_id, boqPos.Quantity);
                        }
                    }
                    transaction.Commit();
                }
                RenderArticleList();
            };
        }

        /// <summary>
        /// Lists articles of the incident's company, filtered to favourites and to the customer's
        /// address. With no customer, the null-conditional passes null as the address filter. The
        /// selected articles are merged through SaveSOrderPos inside one transaction.
        /// </summary>
        private void ShowAddSupplierArticle()
        {
            var select_page = new SelectListPage<article>(this.Title + " / " + m_CIncidentObject.number, RepositoryItem.Article, ArticleTemplate.GetMultiSelectableArticleTemplate, true, true, true,
                new SearchContext<article>()
                {
                    AdditionalObj = m_CIncidentObject.company_id,
                    Filters = new ArticleFilterContext() {  IsFavourite = true, IncidentAddressObject = m_CIncidentObject.customer_id?.address_id }
                }
            );
            PushPage(select_page);
            select_page.PageClose = () =>
            {
                SaveIfNew();
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (WrappedSelection<article> item in select_page.SelectedObjects)
                    {
                        SaveSOrderPos(item.Item, item.Quantity);
                    }
                    transaction.Commit();
                }
                RenderArticleList();
            };
        }

        /// <summary>
        /// Opens FreeArticlePage with empty article values. When the page returns a position, the
        /// order is stored first and then the individual position is added by SaveFreeSOrderPos.
        /// </summary>
        private void ShowAddFreeArticle(string articleNr = "")
        {
            var freeArticlePage = new FreeArticlePage<s_order_pos>(m_CIncidentObject, null, this.m_SOrder, null);
            freeArticlePage.SetArticleValues(string.Empty, false);
            PushPage(freeArticlePage);

            freeArticlePage.DoGetObjectValue = (sorderpos) =>
            {
                SaveIfNew();
                SaveFreeSOrderPos(sorderpos);

                RenderArticleList();
            };
        }

        /// <summary>
        /// Called for a scanned article. The quantity dialog starts at 1 and accepts 0.01 to
        /// 999999, and the article's rich_text_id2 is shown as description. The confirmed quantity
        /// is saved with isScann true, so it merges into an earlier scan of the same article.
        /// </summary>
        private async void SaveScanArticle(article articleObj)
        {
            var quantityDialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.Common_Amount),
                1, false, 0.01, 999999, null);
            quantityDialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Common_Title_Description), articleObj.rich_text_id2);
            await this.Navigation.PushPopupAsync(quantityDialog);
            // The callback is assigned after the popup has been awaited onto the stack. It only
            // runs when the dialog reports a quantity.
            quantityDialog.DoGetQuantity = (quantity) =>
            {
                SaveIfNew();
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    SaveSOrderPos(articleObj, quantity, true);
                    transaction.Commit();
                }
                RenderArticleList();
            };
        }

        /// <summary>
        /// On UWP the scan is started, and the result arrives later through the UWPScan callback
        /// assigned after the await. On other platforms the awaited result is passed straight on.
        /// In both cases ArticleScan.FindAndSaveArticle receives SaveScanArticle and
        /// ShowAddFreeArticle as the ways to continue.
        /// </summary>
        private async void ShowAddScanArticle()
        {
            if (CommonSettings.IsUWP)
            {
                await ScannerProvider.ScanUWPAsync();
                ScannerProvider.UWPScan = (txt) =>
                {
                    ArticleScan.FindAndSaveArticle(this, SaveScanArticle, ShowAddFreeArticle, txt);
                };
            }
            else
            {
                var result = await ScannerProvider.ScanAsync();
                ArticleScan.FindAndSaveArticle(this, SaveScanArticle, ShowAddFreeArticle, result);
            }
        }

        #region Events

        /// <summary>
        /// Edits or deletes a position that has an article. The sender is the StackLayout from
        /// RenderArticleList, and its BindingContext is the s_order_pos it shows. Taps are ignored
        /// for a stored, closed order.
        /// </summary>
        private async void OnSupplierArticleTapped(object sender, EventArgs e)
        {
            if ((this.m_SOrder.IsManaged) && (this.m_SOrder.closed_state == ClosedStateType.closed))
            { return; }
            s_order_pos item;
            // The cast throws for a sender that is not a StackLayout. A null sender passes the
            // cast and is caught by the check below.
            var page = (StackLayout)sender;
            if (page != null)
            {
                item = (s_order_pos)page.BindingContext;
                if (item != null)
                {
                    // Unlike the scan dialog, this one starts at the current quantity, and its
                    // third argument is true. It shares the 0.01 to 999999 range.
                    var quantityDialog = new QuantityInputDialog(TranslationManager.GetTranslation(TranslationType.Common_Amount),
                        item.quantity, true, 0.01, 999999, null);
                    quantityDialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.Common_Title_Description), item.article_id.rich_text_id2);
                    await this.Navigation.PushPopupAsync(quantityDialog);
                    quantityDialog.DoGetQuantity = (quantity) =>
                    {
                        // The managed position is changed inside the transaction, so committing
                        // stores the new quantity without a SaveObj call.
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            item.quantity = quantity;
                            transaction.Commit();
                        }
                        RenderArticleList();
                    };

                    // The delete callback only acts when it receives true. It removes just this
                    // position, and the order stays.
                    quantityDialog.DoDeleteItem = (delete) =>
                    {
                        if (delete)
                        {
                            using (var transaction = CommonSettings.DbRepository.BeginWrite())
                            {
                                CommonSettings.DbRepository.Remove(item);
                                transaction.Commit();
                            }
                            RenderArticleList();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Opens FreeArticlePage on an individual position so it can be changed or deleted. Taps
        /// are ignored for a stored, closed order, as for article lines.
        /// </summary>
        private void OnFreeArticleButtonTapped(object sender, EventArgs e)
        {
            if ((this.m_SOrder.IsManaged) && (this.m_SOrder.closed_state == ClosedStateType.closed))
            { return; }
            var page = (StackLayout)sender;
            if (page != null)
            {
                var item = (s_order_pos)page.BindingContext;
                if (item != null)
                {
                    var freeArticlePage = new FreeArticlePage<s_order_pos>(m_CIncidentObject, null, this.m_SOrder, item);
                    freeArticlePage.SetArticleValues(item.short_rich_text_id, false);
                    PushPage(freeArticlePage);

                    freeArticlePage.DoGetObjectValue = (sorderpos) =>
                    {
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            // If the page now supplies an article, the individual position is
                            // turned into an article position. Its type becomes sorder, its text,
                            // price unit and unit come from the article, and sale_price is set
                            // from the article's buy_price. From then on RenderArticleList shows
                            // it as an article line.
                            if (sorderpos.article_id != null)
                            {
                                item.article_id = sorderpos.article_id;
                                item.quantity = sorderpos.quantity;
                                item.short_rich_text_id = sorderpos.article_id.rich_text_id1;
                                item.price_unit = sorderpos.article_id.price_unit;
                                item.article_unit_id = sorderpos.article_id.article_unit_id;
                                item.sale_price = sorderpos.article_id.buy_price;
                                item.pos_type = BoqPosType.sorder;
                            }
                            else
                            {
                                // Without an article, the entered values overwrite the position,
                                // and buy_price is copied into list_buy_price, buy_price and
                                // sale_price, as in SaveFreeSOrderPos.
                                item.quantity = sorderpos.quantity;
                                item.short_rich_text_id = sorderpos.short_rich_text_id;
                                item.list_buy_price = sorderpos.buy_price;
                                item.buy_price = sorderpos.buy_price;
                                item.price_unit = sorderpos.price_unit;
                                item.article_unit_id = sorderpos.article_unit_id;
                                item.sale_price = sorderpos.buy_price;
                            }
                            CommonSettings.DbRepository.SaveObj(item);
                            transaction.Commit();
                        }
                        RenderArticleList();
                    };

                    freeArticlePage.DoDeleteStatus = () =>
                    {
                        using (var transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.Remove(item);
                            transaction.Commit();
                        }
                        RenderArticleList();
                    };
                }
            }
        }

        /// <summary>
        /// Rebuilds the frame from stored data and refills both lookup lists in create_date order.
        /// An order that is not managed leaves the frame and lists empty. Positions of type
        /// freesorder are drawn as individual lines. Other positions are drawn only when they have
        /// an article, and are sorted into the scanned or non-scanned list. A position that is
        /// neither freesorder nor has an article is not shown and is not in either list.
        /// </summary>
        private void RenderArticleList()
        {
            this.m_SupplierArticleFrame.ClearContent();
            m_SOrderPosList.Clear();
            m_SOrderScannPosList.Clear();

            if (m_SOrder != null && m_SOrder.IsManaged)
            {
                // Positions come from SOrderPosRepository.ObjectsToPushSync for this order. The
                // ordering keeps lines in creation order after every rebuild.
                var items = SOrderPosRepository.ObjectsToPushSync(m_SOrder)
                    .OrderBy(o => o.create_date);

                if (items.Any())
                {
                    foreach (var item in items)
                    {
                        if (item.pos_type == BoqPosType.freesorder)
                        {
                            // The last argument passes whether the order is opened, so the line is
                            // drawn differently once the order is closed.
                            var layout = m_SupplierArticleFrame.AddLine(
                                "control_freearticle.png",
                                item.quantity.ToString() + " "
                                + item.article_unit_id?.unit_text + "\n" + item.short_rich_text_id
                                , m_SOrder.closed_state == ClosedStateType.opened);
                            // The binding context lets the tap handlers get the position back from
                            // the layout they receive as sender.
                            layout.BindingContext = item;
                            layout.GestureRecognizers.Add(new TapGestureRecognizer()
                            {
                                Command = new Command(() =>
                                {
                                    OnFreeArticleButtonTapped(layout, null);
                                })
                            });
                        }
                        else if (item.article_id != null)
                        {
                            StackLayout layout;
                            if (item.is_scanned)
                            {
                                layout = m_SupplierArticleFrame.AddLine(
                                "menu_barcode.png",
                                item.quantity.ToString() + " "
                                + item.article_id.article_unit_id?.unit_text + " "
                                + item.article_id.number + "\n"
                                + item.article_id.rich_text_id1
                                , m_SOrder.closed_state == ClosedStateType.opened);
                                // Only positions that pass through these two branches reach the
                                // lookup lists. This is what lets SaveSOrderPos merge quantities
                                // after the next add.
                                m_SOrderScannPosList.Add(item);
                            }
                            else
                            {
                                layout = m_SupplierArticleFrame.AddLine(
                                "control_article.png",
                                item.quantity.ToString() + " "
                                + item.article_id.article_unit_id?.unit_text + " "
                                + item.article_id.number + "\n"
                                + item.article_id.rich_text_id1
                                , m_SOrder.closed_state == ClosedStateType.opened);
                                m_SOrderPosList.Add(item);
                            }
                            layout.BindingContext = item;
                            layout.GestureRecognizers.Add(new TapGestureRecognizer()
                            {
                                Command = new Command(() =>
                                {
                                    OnSupplierArticleTapped(layout, null);
                                })
                            });
                        }
                    }
                    // The frame content is shown only when at least one position exists. With
                    // none, the frame is simply left cleared.
                    m_SupplierArticleFrame.ShowFrameContent();
                }
            }
        }

        /// <summary>
        /// Closing needs at least one line in the frame; otherwise an error alert is shown and
        /// nothing is written. After confirmation, closed state, supplier, call-order flag and mode
        /// of shipment are written together. DoGetUpdateStatus and the page flag are then set
        /// before the page is popped, so OnDisappearing reports the change.
        /// </summary>
        private async void OnSaveButtonClicked()
        {
            if (m_SupplierArticleFrame.GetItemCount() <= 0)
            {
                await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Global_Error_Message_Header), 
                    TranslationManager.GetTranslation(TranslationType.OrderPage_Error_NoItemSelected),
                    TranslationManager.GetTranslation(TranslationType.Common_Ok));
            }
            else if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Global_Information_Header), 
                TranslationManager.GetTranslation(TranslationType.OrderPage_Destroy_ConfirmCloseOrder),
                TranslationManager.GetTranslation(TranslationType.Common_Yes), 
                TranslationManager.GetTranslation(TranslationType.Common_No)))
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    this.m_SOrder.closed_state = ClosedStateType.closed;
                    this.m_SOrder.supplier_id = m_SupplierObject;
                    this.m_SOrder.is_call_order = m_IsCallOrder.IsChecked;
                    this.m_SOrder.mode_of_shipment = HelperClass.GetModeOfShipmentType(m_ModeOfShipment.GetSelectedText());
                    CommonSettings.DbRepository.SaveObj(m_SOrder);

                    transaction.Commit();
                }

                DoGetUpdateStatus?.Invoke(true);

                IsNewOrDeletedObject = true;

                PopPage();
            }
        }

        /// <summary>
        /// After confirmation, the toolbar is cleared, the order is set back to opened, and the
        /// page is rebuilt. RenderToolbar then offers the opened-state items, SetToEnable unlocks
        /// the controls, and RenderPage redraws the lines as editable.
        /// </summary>
        private async void OnCorrectionClicked()
        {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Global_Information_Header),
                TranslationManager.GetTranslation(TranslationType.OrderPage_Destroy_ConfirmChangingOrder),
                TranslationManager.GetTranslation(TranslationType.Common_Yes),
                TranslationManager.GetTranslation(TranslationType.Common_No)))
            {
                this.ToolbarItems.Clear();
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    this.m_SOrder.closed_state = ClosedStateType.opened;
                    CommonSettings.DbRepository.SaveObj(m_SOrder);
                    transaction.Commit();
                }

                RenderToolbar();
                SetToEnable();
                RenderPage();

                IsNewOrDeletedObject = true;
            }
        }

        /// <summary>
        /// After confirmation, the order's positions are removed first and then the order itself,
        /// in one transaction. The page then closes with the deleted flag set.
        /// </summary>
        private async void OnDeleteButtonClicked(object sender, EventArgs arges)
        {
            var result = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Global_Information_Header), 
                TranslationManager.GetTranslation(TranslationType.OrderPage_Destroy_ConfirmDelete),
                TranslationManager.GetTranslation(TranslationType.Common_Yes), 
                TranslationManager.GetTranslation(TranslationType.Common_No));

            if (!result)
            {
                return;
            }

            var repository = CommonSettings.DbRepository;
            using (var transaction = repository.BeginWrite())
            {
                // ToList takes a fixed copy of the matching positions, so removing them does not
                // change the collection being looped over.
                var positions = repository.All<s_order_pos>().Where(o => o.s_order_id == m_SOrder).ToList();
                foreach (var position in positions)
                {
                    repository.Remove(position);
                }
                repository.Remove(m_SOrder);
                transaction.Commit();
            }
            IsNewOrDeletedObject = true;
            PopPage();
        }

        #endregion Events

        #region AppearingEvent

        /// <summary>
        /// The page is built only on its first appearance. Later appearances, after returning from
        /// pushed pages or popups, rely on the callbacks having already called RenderArticleList.
        /// </summary>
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
        /// Xamarin.Forms also calls this when another page is pushed on top of this one.
        /// OnPageClose can therefore fire before the page is really left, each time with the flag's
        /// current value.
        /// </summary>
        protected override void OnDisappearing()
        {
            OnPageClose?.Invoke(IsNewOrDeletedObject);
            base.OnDisappearing();
        }

        #endregion
        #endregion Methods

        #region Properties

        /// <summary>
        /// Incident and supplier are fixed at construction. m_SOrder can be replaced by SaveIfNew,
        /// so code that captured the old reference would still hold the unsaved object.
        /// </summary>
        private c_incident m_CIncidentObject;
        private supplier m_SupplierObject;
        private s_order m_SOrder;

        /// <summary>
        /// Invoked with true only after the order has been closed by OnSaveButtonClicked.
        /// </summary>
        public Action<bool> DoGetUpdateStatus;
        /// <summary>
        /// Receives IsNewOrDeletedObject each time the page disappears.
        /// </summary>
        public Action<bool> OnPageClose;

        /// <summary>
        /// Keeps OnAppearing from rebuilding the page every time it reappears.
        /// </summary>
        private bool m_IsRendered = false;

        private TELRIRIXStringPickerLayout m_ModeOfShipment;
        private TELRIRIXCheckBoxLayout m_IsCallOrder;

        private TELRIRIXHeaderControlFrame m_SupplierArticleFrame;

        /// <summary>
        /// Non-scanned article positions from the last RenderArticleList; SaveSOrderPos looks up
        /// merge targets here.
        /// </summary>
        private List<s_order_pos> m_SOrderPosList;
        /// <summary>
        /// Scanned article positions from the last RenderArticleList; only scan adds look here
        /// first.
        /// </summary>
        private List<s_order_pos> m_SOrderScannPosList;

        /// <summary>
        /// Set when the order is created, closed, reopened or deleted. It is never reset on this
        /// page and is passed to OnPageClose.
        /// </summary>
        private bool IsNewOrDeletedObject;
        #endregion Properties
    }
}

/*
 * Shows and edits one measurement sheet (osm) of an incident: header, sheet number, execution
 * date, note and its positions. The sheet may exist only in memory until an edit calls SaveIfNew,
 * and GetOsmObject swaps in the stored copy once one exists. Toolbar and editability follow
 * signature_customer. Unsigned sheets can be edited, deleted and booked. Signed ones are read-only
 * and can only be corrected or have their signature shown. Positions are drawn by OsmGridList, and
 * a tap on one opens OsmPosDialog. When the page disappears, OnPageClose gets whether the sheet
 * was stored, deleted or corrected here.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;
using DorveRio.Ui.Extensions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using System;
using System.Linq;
using static DorveRio.BaseObjects.Translation.TranslationManager;
using DorveRio.Common;
using Calnotor.TableObjects;
using DorveRio.Ui.Utilities;

namespace DorveRio.Ui.Pages.OsmPage
{
    /// <summary>
    /// Aufmaß - OsmWithoutTimeFlowPage Apps - OSM3
    /// </summary>
    public class OsmWithoutTimeFlowPage : TELRIRIXFooterContentPage
    {
        c_incident m_CIncidentObject;
        osm m_OsmObject;

        TELRIRIXSelectListObjectLayout<c_incident> m_CIncidentNumber;
        TELRIRIXRightButtonLayout m_Number;
        TELRIRIXDatePickerLayout m_ExecuteDate;
        TELRIRIXTitleFrame m_NoteEditor;
        TELRIRIXHeaderControlFrame m_OsmPosFrameList;

        /// <summary>
        /// Called from OnDisappearing with IsNewOrDeletedObject.
        /// </summary>
        public System.Action<bool> OnPageClose;

        /// <summary>
        /// Set whenever this page stores a new sheet, deletes it or removes its signature.
        /// </summary>
        bool IsNewOrDeletedObject = false;

        public OsmWithoutTimeFlowPage(c_incident cincidentObject, osm osmObject = null)
        {
            m_CIncidentObject = cincidentObject;
            // Without a given sheet, one is found or created for the incident with the flag false.
            // SetToEnable later reads m_OsmObject without a null check.
            if (osmObject != null)
            {
                m_OsmObject = osmObject;
            }
            else
            {
                m_OsmObject = OsmRepository.FindOrCreateOsm(m_CIncidentObject, false);
            }

            m_CIncidentNumber = new TELRIRIXSelectListObjectLayout<c_incident>(TranslationManager.GetTranslation(TranslationType.CIncidenntNumber), m_CIncidentObject.number, "", true);

            m_Number = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.Number), String.Empty, true);
            m_Number.SetToUnEnabled(false, false);

            m_ExecuteDate = new TELRIRIXDatePickerLayout(TranslationManager.GetTranslation(TranslationType.Date), String.Empty, true);
            // Date changes go to SaveDateAfterChange, which writes them to the database only for
            // stored, unsigned sheets.
            m_ExecuteDate.OnDateChange = new Action<DateTime>(SaveDateAfterChange);

            m_NoteEditor = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Note), TranslationManager.GetTranslation(TranslationType.CommentMeasure), "");

            m_OsmPosFrameList = new TELRIRIXHeaderControlFrame(TranslationManager.GetTranslation(TranslationType.BoqPos), null, true);
            m_OsmPosFrameList.SetShowHideButton();

            RenderTitle(TranslationManager.GetTranslation(TranslationType.CIncident) + " / " + m_CIncidentObject.number);
            // RenderToolbar runs only here; later changes of the signature state rebuild the
            // toolbar in CorrectionOsm.
            RenderToolbar();
            RenderPage();
        }

        public override void RenderPage()
        {
            m_CIncidentNumber.SetToUnEnabled(false, false);
            m_CIncidentNumber.SetText(m_CIncidentObject.number + " " + m_CIncidentObject.customer_id.address_id.full_name);

            // Null-conditional access shows an empty note when there is no sheet or no note.
            m_NoteEditor.AddView(new TELRIRIXLabel(m_OsmObject?.note ?? String.Empty));
            m_NoteEditor.AddSeparator();

            m_Number.SetRightLabelText(m_OsmObject?.sheet_number);
            // The picker is filled only when a date is stored; otherwise it keeps its empty text.
            if (m_OsmObject?.execution_date != null)
            {
                m_ExecuteDate.SetDatePickerText(m_OsmObject.execution_date.Value.DateTime);
            }

            var addImage = m_OsmPosFrameList.AddHeaderImage("control_add.png", TranslationManager.GetTranslation(TranslationType.Add));
            addImage.GestureRecognizers.Add(
                new TapGestureRecognizer()
                {
                    Command = new Command(() =>
                    {
                        OnAddOsmPosClicked();
                    })
                }
            );

            // SetToEnable reads IsManaged of the sheet as held now. RenderOsmPosList may then
            // replace m_OsmObject through GetOsmObject.
            SetToEnable();
            RenderOsmPosList();

            m_ContentFrame.Content = new StackLayout()
            {
                Spacing = 1,
                Children =
                {
                    m_CIncidentNumber,
                    m_Number,
                    m_ExecuteDate,
                    m_NoteEditor,
                    m_OsmPosFrameList
                }
            };

            TimeRenderPage();
        }

        public override void RenderToolbar()
        {
            if (m_OsmObject != null)
            {
                // A signed sheet with id 0 offers Correction. An unsigned sheet offers Delete and
                // Book. Any other signed sheet offers only the signature view. With no sheet, no
                // items are added.
                if (m_OsmObject.signature_customer && m_OsmObject.id == 0)
                {
                    ToolbarItems.Add(
                        new ToolbarItem(
                            TranslationManager.GetTranslation(TranslationType.Correction), "control_correct.png", () => CorrectionOsm(), ToolbarItemOrder.Primary, 0
                        )
                    );
                }
                else if (!m_OsmObject.signature_customer)
                {
                    // This page attaches the delete handler only in this branch. CorrectionOsm
                    // attaches it itself when it turns a signed sheet back to unsigned.
                    m_DeleteToolBarItem.Clicked += OnDeleteButtonClicked;

                    ToolbarItems.Add(m_DeleteToolBarItem);

                    ToolbarItems.Add(
                        new ToolbarItem(
                            TranslationManager.GetTranslation(TranslationType.Book), "control_book.png", () => BookOsm(), ToolbarItemOrder.Primary, 1
                        )
                    );
                }
                else if (m_OsmObject.signature_customer)
                {
                    ToolbarItems.Add(
                        new ToolbarItem(
                            TranslationManager.GetTranslation(TranslationType.Book), "control_signature.png", () => ShowSignature(), ToolbarItemOrder.Primary, 1
                        )
                    );
                }
            }
        }

        void SetToEnable()
        {
            // Only for stored sheets do the date picker and the add button follow the signature;
            // an unsaved sheet leaves them as they are.
            if(m_OsmObject.IsManaged)
            {
                m_ExecuteDate.SetToUnEnabled(!m_OsmObject.signature_customer, false);
                m_OsmPosFrameList.ShowHideAddButton(!m_OsmObject.signature_customer);
            }

            // Signed sheets lose the note action text. Unsigned ones get a tap handler that opens
            // the note editor.
            if (m_OsmObject?.signature_customer ?? false)
            {
                m_NoteEditor.SetFrameActionText(String.Empty);
            }
            else
            {
                m_NoteEditor.GestureRecognizers.Add(
                    new TapGestureRecognizer()
                    {
                        Command = new Command(() =>
                        {
                            ShowEditNotes();
                        })
                    }
                );
            }
        }

        void SaveIfNew()
        {
            // With no sheet held, FindOrCreateOsm is called with true. An unmanaged sheet is then
            // stored and the page flagged as changed.
            if (m_OsmObject == null)
            {
                m_OsmObject = OsmRepository.FindOrCreateOsm(m_CIncidentObject, true);
            }

            if (!m_OsmObject.IsManaged)
            {
                IsNewOrDeletedObject = true;
                OsmRepository.SaveOsmObject(m_OsmObject);
            }
        }

        void SaveDateAfterChange(DateTime date)
        {
            // On an unsaved sheet the date stays on the in-memory object and is stored with it by
            // a later SaveIfNew. On a signed sheet the change is ignored. Otherwise it is saved in
            // its own write transaction.
            if (!m_OsmObject.IsManaged || m_OsmObject.signature_customer)
            {
                if (!m_OsmObject.IsManaged)
                {
                    m_OsmObject.execution_date = date;
                }

                return;
            }

            using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
            {
                m_OsmObject.execution_date = date;
                CommonSettings.DbRepository.SaveObj(m_OsmObject);

                transaction.Commit();
            }
        }

        async void ShowEditNumber()
        {
            if (m_OsmObject.IsManaged && m_OsmObject.signature_customer)
            {
                return;
            }

            var dialog = new TextInputDialog(m_OsmObject.number, Keyboard.Text, false);
            await Navigation.PushPopupAsync(dialog);

            dialog.DoGetText = new Action<string>((text) =>
            {
                if (!m_OsmObject.IsManaged && string.IsNullOrEmpty(text))
                {
                    return;
                }

                SaveIfNew();

                using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    m_OsmObject.sheet_number = text;
                    CommonSettings.DbRepository.SaveObj(m_OsmObject);

                    transaction.Commit();
                }

                m_Number.SetRightLabelText(text);
            });
        }

        async void ShowEditNotes()
        {
            // Stored signed sheets are read-only, so the dialog is not opened.
            if (m_OsmObject.IsManaged && m_OsmObject.signature_customer)
            {
                return;
            }

            var dialog = new TextEditorDialog(m_OsmObject.note, 0);
            await Navigation.PushPopupAsync(dialog);

            dialog.DoGetText = new Action<string>((text) =>
            {
                // Empty text on a sheet not yet stored is dropped, so an empty note never creates
                // a record.
                if (!m_OsmObject.IsManaged && string.IsNullOrEmpty(text))
                {
                    return;
                }

                // From here on the sheet is stored, so the note can be written in a transaction of
                // its own.
                SaveIfNew();

                using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    m_OsmObject.note = text;
                    CommonSettings.DbRepository.SaveObj(m_OsmObject);

                    transaction.Commit();
                }

                // The note area is rebuilt: the text line only when it is non-empty, then the
                // separator.
                m_NoteEditor.ClearContent();
                if (!string.IsNullOrEmpty(text))
                {
                    m_NoteEditor.AddLabelLine(text);
                }
                m_NoteEditor.AddSeparator();
            });
        }

        osm GetOsmObject()
        {
            // For an unsaved sheet, the stored sheet of the incident is looked up. If none exists,
            // null is returned and m_OsmObject stays the unsaved object; otherwise the field is
            // replaced. A stored sheet is returned as is.
            if (!m_OsmObject.IsManaged)
            {
                var result = OsmRepository.FindCIncidentOsm(m_CIncidentObject, false);
                if (result == null)
                {
                    return null;
                }

                m_OsmObject = result;
            }

            return m_OsmObject;
        }

        void OnAddOsmPosClicked()
        {
            var boqPosObjects = RepositoryItem.BoqPos.GetBoqPosList(m_CIncidentObject);
            // Without BoQ positions for the incident there is nothing to pick, so only a hint is
            // shown.
            if (!boqPosObjects.Any())
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.NotePlease),
                TranslationManager.GetTranslation(TranslationType.NoItemAddMoreInfo),
                TranslationManager.GetTranslation(TranslationType.OK));
            }
            else
            {
                // osm_obj is null while no sheet is stored; the list page is then opened without
                // one.
                var osm_obj = GetOsmObject();
                var osmRecordPosListPage = new OsmRecordPosListPage(m_CIncidentObject, null, osm_obj, null);
                PushPage(osmRecordPosListPage);

                osmRecordPosListPage.OnPageClose = () =>
                {
                    // When the list page closes, a sheet stored in the meantime is picked up and
                    // the page is flagged as changed. The list is redrawn in every case.
                    if (osm_obj == null)
                    {
                        osm_obj = GetOsmObject();
                        if (osm_obj != null && osm_obj.IsManaged)
                        {
                            IsNewOrDeletedObject = true;
                        }
                    }

                    RenderOsmPosList();
                };
            }
        }

        async void OnDeleteButtonClicked(object sender, System.EventArgs args)
        {
            // An unsaved sheet has nothing stored to delete, so the page just closes.
            if (!m_OsmObject.IsManaged)
            {
                PopPage();
                return;
            }

            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.OSM),
                        TranslationManager.GetTranslation(TranslationType.DeleteConfirmMsg),
                        TranslationManager.GetTranslation(TranslationType.Yes),
                        TranslationManager.GetTranslation(TranslationType.Cancel)))
            {
                // Positions and sheet are removed in one transaction. ToList gives a fixed copy to
                // walk while entries are removed.
                var osmPositions = OsmPosRepository.ObjectsToPushSync(m_OsmObject);
                using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    if (osmPositions.Any())
                    {
                        foreach (osm_pos osm_pos in osmPositions.ToList())
                        {
                            CommonSettings.DbRepository.Remove(osm_pos);
                        }
                    }

                    CommonSettings.DbRepository.Remove(m_OsmObject);
                    transaction.Commit();
                }
                // The flag is set before PopPage, so OnDisappearing reports the deletion.
                IsNewOrDeletedObject = true;
                PopPage();
            }
        }

        void RenderOsmPosList()
        {
            m_OsmPosFrameList.ClearContent();
            // Content is cleared first, so the frame stays empty when there is no stored sheet or
            // no position.
            if (GetOsmObject() == null)
            {
                return;
            }
            var osmPositions = OsmPosRepository.GetOsmPosList(m_OsmObject).OrderBy(a => a.boq_pos_id);
            if (osmPositions.Any())
            {
                // The edit column is shown only for unsigned sheets. OnRowClicked is set in the
                // initializer, before GetGrid attaches tap handlers.
                var content_osm_pos = new OsmGridList(!m_OsmObject.signature_customer)
                {
                    OnRowClicked = OnOsmListTapped
                };

                var grid = content_osm_pos.GetGrid(osmPositions);

                // Row definitions minus the header row give the number of positions passed along
                // with the grid.
                m_OsmPosFrameList.AddView(grid, grid.RowDefinitions.Count - 1);
                m_OsmPosFrameList.ShowFrameContent();
            }
        }

        void OnOsmListTapped(object sender, System.EventArgs args)
        {
            // Sender is the position-number label from OsmGridList, whose BindingContext is the
            // osm_pos; any other sender is ignored.
            var currentLabel = sender as Label;
            if (currentLabel != null)
            {
                var current = currentLabel.BindingContext as osm_pos;
                var osmPosDialog = new OsmPosDialog(
                        m_CIncidentObject,
                        null,
                        current,
                        null,
                        null
                    );

                // The push is not awaited; the callbacks below are set right after it.
                _ = Navigation.PushPopupAsync(osmPosDialog);

                // A saved position only needs the list redrawn.
                osmPosDialog.GetOsmPos = (pos) =>
                {
                    RenderOsmPosList();
                };

                osmPosDialog.DoDeleteItem = (delete) =>
                {
                    // A confirmed delete removes the position in its own transaction and redraws
                    // the list.
                    if (delete)
                    {
                        using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                        {
                            CommonSettings.DbRepository.Remove(current);
                            transaction.Commit();
                        }
                        RenderOsmPosList();
                    }
                };
            }
        }

        async void CorrectionOsm()
        {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.NotePlease),
                                TranslationManager.GetTranslation(TranslationType.CorrectionConfirmMsg),
                                TranslationManager.GetTranslation(TranslationType.Yes),
                                TranslationManager.GetTranslation(TranslationType.No)))
            {
                // The toolbar is cleared and rebuilt below in the layout of an unsigned sheet.
                ToolbarItems.Clear();

                using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    // All signature fields are cleared, so the sheet counts as unsigned and can be
                    // edited again.
                    m_OsmObject.signature_customer = false;
                    m_OsmObject.signature_customer_image = null;
                    m_OsmObject.signature_customer_name = null;
                    m_OsmObject.signature_failure_reason_id = null;
                    CommonSettings.DbRepository.SaveObj(m_OsmObject);
                    transaction.Commit();
                }

                m_DeleteToolBarItem.Clicked += OnDeleteButtonClicked;
                ToolbarItems.Add(m_DeleteToolBarItem);
                ToolbarItems.Add(
                    new ToolbarItem(
                        TranslationManager.GetTranslation(TranslationType.Book), "control_book.png", () => BookOsm(), ToolbarItemOrder.Primary, 1
                   ));

                IsNewOrDeletedObject = true;

                // With the signature gone, these calls add the note tap handler and redraw the
                // list with its edit column.
                SetToEnable();
                RenderOsmPosList();
            }
        }

        async void BookOsm()
        {
            // The positions frame's item count decides whether there is anything to book.
            if (m_OsmPosFrameList.GetItemCount() <= 0)
            {
                await DisplayAlert(
                    TranslationManager.GetTranslation(TranslationType.Attention),
                    TranslationManager.GetTranslation(TranslationType.NoBoqPos),
                    TranslationManager.GetTranslation(TranslationType.OK));
                return;
            }

            var isBooked = await DisplayAlert(
                TranslationManager.GetTranslation(TranslationType.NotePlease),
                TranslationManager.GetTranslation(TranslationType.BookConfirmMsg),
                TranslationManager.GetTranslation(TranslationType.Yes),
                TranslationManager.GetTranslation(TranslationType.No)
            );

            if (isBooked)
            {
                // Booking goes on to the signature page only when no boq_pos_id and osm_room_id
                // pair appears twice. Otherwise the duplicate's position number is shown.
                var osmPos = OsmPosRecord.GetDoubleOsmPos(m_OsmObject);
                if (osmPos == null)
                {
                    SignaturePage.ShowSignaturPage(this, m_CIncidentObject.customer_id, m_OsmObject);
                }
                else
                {
                    await DisplayAlert(
                        TranslationManager.GetTranslation(TranslationType.Attention),
                        "Doppelte Erfassung gefunden. Position: " + osmPos.boq_pos_id.pos_number,
                        TranslationManager.GetTranslation(TranslationType.OK)
                    );
                }
            }
        }

        private void ShowSignature()
        {
            // Only a signed sheet has a signature image to show.
            if (m_OsmObject.signature_customer)
            {
                PushPage(new ShowSignaturePage(null, m_OsmObject.signature_customer_image, m_OsmObject.signature_failure_reason_id?.description));
            }
        }

        protected override void OnDisappearing()
        {
            // Xamarin.Forms also raises OnDisappearing when another page is pushed over this one,
            // so OnPageClose can be called more than once.
            OnPageClose?.Invoke(IsNewOrDeletedObject);
            base.OnDisappearing();
        }
    }
}

/*
 * Builds one shared edit panel for the measured quantities (osm_pos entries) of a single boq_pos
 * within a c_incident, optionally tied to a time_flow, and saves those entries through the
 * repositories. All state lives in static fields, so GetOsmPosEditFrame must run first. It creates
 * the controls once, and on later calls it only clears them and swaps the incident, time flow and
 * page when they change. SetOsmPosEditFrame then loads a position and an optional entry into the
 * controls, enables or locks the inputs, and calls RenderOsmPos to list the existing entries.
 * Tapping quantity, formula or a listed entry opens a quantity popup whose callbacks save or
 * delete the entry and redraw the list.
 */
using System;
using System.Linq;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using Xamarin.Forms;
using DorveRio.Do;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Component;
using DorveRio.Repositories;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Dialog;
using DorveRio.Common;
using System.Collections.Generic;
using Rg.Plugins.Popup.Extensions;
using Template = DorveRio.Ui.Layout.Template;

namespace DorveRio.Ui.Pages.OsmPage
{
    public static class OsmPosFrame
    {
        /// <summary>
        /// Page used for alerts and popups; it is replaced only when the incident or time flow
        /// changes.
        /// </summary>
        static TELRIRIXContentPage m_ContentPage;
        /// <summary>
        /// Created on the first GetOsmPosEditFrame call and reused afterwards.
        /// SetEmptyOsmPosEditFrame and SetOsmPosEditFrame touch the child controls, so they need
        /// that call to have happened first.
        /// </summary>
        static TELRIRIXFrame m_EditOsmPos;
        /// <summary>
        /// Incident context used by the pickers and repository lookups, and as the company source
        /// for new osm_pos entries.
        /// </summary>
        static c_incident m_CIncidentObject;
        static TELRIRIXTextLayout m_PosParentNumber;
        static TELRIRIXLabel m_PosParentState;
        static TELRIRIXSelectListObjectLayout<osm_room> m_OsmRoomPicker;
        static TELRIRIXSelectListObjectLayout<boq_pos> m_PosNrPicker;
        static TELRIRIXRightButtonLayout m_Quantity;
        static TELRIRIXRightButtonLayout m_CalcFormula;
        static TELRIRIXTextLayout m_IncidentQuantity;
        static TELRIRIXTextLayout m_PosArticleLstLabel;
        static TELRIRIXTitleFrame m_OsmPosList;
        static TELRIRIXTitleFrame m_PosLongTextLabel;
        /// <summary>
        /// May be null, in which case lookups and the parent osm use the incident instead. It is
        /// replaced by a stored time flow when a new entry is created while it is not yet managed.
        /// </summary>
        static time_flow m_TimeFlow;
        /// <summary>
        /// Parent osm of the entries. It is reset to null when the context changes, taken from
        /// SetOsmPosEditFrame only while still null, and otherwise created by SaveOsmPosObject on
        /// first save.
        /// </summary>
        static osm m_OsmObject;
        /// <summary>
        /// Entry currently being edited; the dialog callback replaces it with a new or existing
        /// object before each save.
        /// </summary>
        static osm_pos m_OsmPosObject;
        /// <summary>
        /// Selected position; while null the input dialog refuses to open and RenderOsmPos shows
        /// nothing.
        /// </summary>
        static boq_pos m_BoqPosObject;
        /// <summary>
        /// Last chosen room, preselected in the room picker when a position without an entry is
        /// shown.
        /// </summary>
        static osm_room m_OsmRoomObject;

        /// <summary>
        /// This method returns the osm position frame.
        /// </summary>
        /// <returns>Returns the osm position frame.</returns>
        public static TELRIRIXFrame GetOsmPosEditFrame(c_incident incidentObj, time_flow timeFlowObj, TELRIRIXContentPage contentPage)
        {
            // Controls are built only on the first call. Later calls reuse them, so the page
            // passed in is kept unless the incident or time flow differs.
            if (m_EditOsmPos == null)
            {
                m_EditOsmPos = new TELRIRIXFrame();
                m_EditOsmPos.Padding = 0;

                m_EditOsmPos.HorizontalOptions = LayoutOptions.FillAndExpand;

                // Get associated c_incident object.
                m_CIncidentObject = incidentObj;
                m_TimeFlow = timeFlowObj;
                m_ContentPage = contentPage;
                // Remembers the room most recently used on this time flow, so SetOsmPosEditFrame
                // can preselect it for a new entry.
                m_OsmRoomObject = RepositoryItem.OsmRoom.GetLastOsmRoom(timeFlowObj);

                // All rows share one label width, 40 less than the default, so their right-hand
                // values line up.
                int left_width = Fontsheet.DefaultLeftWidth - 40;

                // Parent position number.
                m_PosParentNumber = new TELRIRIXTextLayout("Belegnummer");
                m_PosParentNumber.SetLeftWidthRequest(left_width);

                m_PosParentState = new TELRIRIXLabel("", true, false)
                {
                    TextColor = Color.DarkRed,
                    IsVisible = false,
                    Padding = new Thickness(1, 6, 0, 0),
                    HorizontalTextAlignment = TextAlignment.Center
                };

                // Osm room.
                m_OsmRoomPicker = new TELRIRIXSelectListObjectLayout<osm_room>(TranslationType.MeasPosFormLdTitle.GetTranslation(), TranslationType.SelectItemText.GetTranslation(), "Aufmaß/" + TranslationType.MeasPosFormLdTitle.GetTranslation(), true);
                // Lists rooms for the current incident; a change fires SetLastOsmRoom, which opens
                // the quantity dialog. It starts disabled until a position is set.
                m_OsmRoomPicker.SetSelectListPageInfo(RepositoryItem.OsmRoom, Template.OsmRoomTemplate.GetOsmRoomTemplate, m_CIncidentObject, null);
                m_OsmRoomPicker.OnRightLabelChanged += SetLastOsmRoom;
                m_OsmRoomPicker.SetToUnEnabled();
                m_OsmRoomPicker.SetLeftWidthRequest(left_width);

                // Position number.
                m_PosNrPicker = new TELRIRIXSelectListObjectLayout<boq_pos>(TranslationType.MeasPosFormBoqPNTitle.GetTranslation(), string.Empty, "Aufmaß/" + TranslationType.MeasPosFormBoqPNTitle.GetTranslation(), true);
                // Only displays the position chosen elsewhere; nothing in this class calls
                // SetToUnEnabled(true) on it.
                m_PosNrPicker.SetSelectListPageInfo(RepositoryItem.BoqPos, Template.BoqPosTemplate.GetTemplate(), m_CIncidentObject, null);
                m_PosNrPicker.SetToUnEnabled();
                m_PosNrPicker.SetLeftWidthRequest(left_width);

                // Quantity.
                m_Quantity = new TELRIRIXRightButtonLayout(TranslationType.MeasPosFormQttTitle.GetTranslation());
                m_Quantity.SetToUnEnabled();
                // Quantity and formula rows share the same tap handler, which opens the quantity
                // dialog for the picked room.
                m_Quantity.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => ShowOsmPosInputDialog()) });
                m_Quantity.SetLeftWidthRequest(left_width);

                // Incident quantity.
                m_IncidentQuantity = new TELRIRIXTextLayout(TranslationType.MeasPosFormIqttTitle.GetTranslation());
                m_IncidentQuantity.SetLeftWidthRequest(left_width);

                // Formula.
                m_CalcFormula = new TELRIRIXRightButtonLayout(TranslationType.MeasPosFormCalcPosTitle.GetTranslation());
                m_CalcFormula.SetToUnEnabled();
                m_CalcFormula.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => ShowOsmPosInputDialog()) });

                m_CalcFormula.SetLeftWidthRequest(left_width);

                // Article list button.
                m_PosArticleLstLabel = new TELRIRIXTextLayout(TranslationType.MeasPosFormArtLstTitle.GetTranslation());
                m_PosArticleLstLabel.SetLeftWidthRequest(left_width);

                // Measure positions.
                m_OsmPosList = new TELRIRIXTitleFrame("Aufmaß der Position", "", "");

                // Long text label.
                m_PosLongTextLabel = new TELRIRIXTitleFrame(TranslationType.BLongText.GetTranslation(), "", "");

                // Add components to frame.
                m_EditOsmPos.Content = new ScrollView
                {
                    Content = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Padding = 0,
                        Spacing = 10,
                        Children =
                        {
                            m_PosParentState,
                            m_PosParentNumber,
                            m_OsmRoomPicker,
                            m_PosNrPicker,
                            m_Quantity,
                            m_CalcFormula,
                            DataLayoutProvider.GetViewLineSeperator(),
                            m_IncidentQuantity,

                            m_OsmPosList,

                            DataLayoutProvider.GetEmptyComponent(),

                            m_PosArticleLstLabel,
                            m_PosLongTextLabel,
                        },
                    },
                };
            }
            else
            {
                // Reuse path: every value is cleared before the context may change, so nothing
                // from the previous position stays on screen.
                SetEmptyOsmPosEditFrame();

                // Objects are compared by reference. Only a different incident or time flow drops
                // the cached parent osm and rebinds the room picker, so m_OsmObject cannot carry
                // over from another context.
                if (incidentObj != m_CIncidentObject || timeFlowObj != m_TimeFlow)
                {
                    m_CIncidentObject = incidentObj;
                    m_TimeFlow = timeFlowObj;
                    m_OsmObject = null;
                    m_ContentPage = contentPage;

                    // Set new c_incident object to picker.
                    m_OsmRoomPicker.SetSelectListPageInfo(RepositoryItem.OsmRoom, Template.OsmRoomTemplate.GetOsmRoomTemplate, m_CIncidentObject, null);

                    // Reloads the remembered room for the new time flow.
                    m_OsmRoomObject = RepositoryItem.OsmRoom.GetLastOsmRoom(timeFlowObj);
                }
            }

            m_EditOsmPos.HorizontalOptions = LayoutOptions.FillAndExpand;

            return m_EditOsmPos;
        }

        /// <summary>
        /// This method sets empty all controls of the frame.
        /// </summary>
        public static void SetEmptyOsmPosEditFrame()
        {
            // Clearing the position makes the dialog refuse to open until SetOsmPosEditFrame sets
            // a new one; m_OsmPosObject is left as it is.
            m_BoqPosObject = null;

            m_PosParentNumber.SetRightText(string.Empty);

            m_PosParentState.Text = "";
            m_PosParentState.IsVisible = false;

            // The room picker shows the select prompt rather than a blank.
            m_OsmRoomPicker.SetRightLabelText(TranslationType.SelectItemText.GetTranslation());

            m_PosNrPicker.SetRightLabelText(string.Empty);

            m_Quantity.SetRightLabelText(string.Empty);

            m_IncidentQuantity.SetRightText(string.Empty);

            m_CalcFormula.SetRightLabelText(string.Empty);

            m_PosArticleLstLabel.SetRightText(string.Empty);

            m_OsmPosList.ClearContent();

            m_PosLongTextLabel.ClearContent();
        }

        /// <summary>
        /// Handles room picker changes. A null selection while an entry is loaded puts that entry's
        /// room back. Otherwise the new room is remembered and the quantity dialog opens for it.
        /// </summary>
        static void SetLastOsmRoom(osm_room osmRoomObj)
        {
            if (osmRoomObj == null && m_OsmPosObject != null)
            {
                m_OsmRoomPicker.SetSelectedObject(m_OsmPosObject.osm_room_id, m_OsmPosObject.osm_room_id.name);
            }
            else
            {
                m_OsmRoomObject = osmRoomObj;

                ShowOsmPosInputDialog();
            }
        }

        /// <summary>
        /// Rebuilds the entries list for the current position. The list is cleared first, so with
        /// no position it stays empty.
        /// </summary>
        static void RenderOsmPos()
        {
            m_OsmPosList.ClearContent();

            if (m_BoqPosObject == null)
            {
                return;
            }

            // The unit is looked up once and used in every row and in the total.
            var posUnit = BoqPosUnitText.GetBoqPosArticleUnit(m_BoqPosObject);

            IQueryable<osm_pos> OsmPosList;
            // With a time flow, its entries for this position are listed; otherwise the incident's
            // entries are listed.
            if (m_TimeFlow != null)
            {
                OsmPosList = OsmPosRepository.GetOsmPosList(m_TimeFlow, null, m_BoqPosObject);
            }
            else
            {
                OsmPosList = OsmPosRepository.GetOsmPosList(null, m_CIncidentObject, m_BoqPosObject);
            }

            SetOsmPosToList(OsmPosList, posUnit);
        }

        /// <summary>
        /// Adds one tappable row per entry and, for longer lists, a total row. An empty query adds
        /// nothing, not even a total.
        /// </summary>
        static void SetOsmPosToList(IQueryable<osm_pos> osmPosList, string posUnit)
        {
            if (osmPosList.Count() > 0)
            {
                // The total is requested by time flow and position; without a time flow it is
                // taken over the listed entries of the incident's sheet.
                var quantitySum = m_TimeFlow != null ? OsmPosRepository.GetOsmPosSum(m_TimeFlow, m_BoqPosObject) : OsmPosRepository.GetOsmPosSum(osmPosList);
                string summeQuantity = quantitySum + " " + posUnit;

                foreach (osm_pos item in osmPosList)
                {
                    string quantity = "";
                    // These two position types store seconds and show hours rounded to two places;
                    // for example, a stored 5400 is shown as 1.5. The room name follows after a
                    // dash.
                    if (item.boq_pos_id.pos_type == BoqPosType.BDYPosDetail ||
                        item.boq_pos_id.pos_type == BoqPosType.BDYNewPartLabor)
                    {
                        quantity = string.Format("{0} {1} - {2}", Math.Round((item.quantity / 3600), 2), posUnit, item.osm_room_id.name);
                    }
                    else
                    {
                        // Other types show the stored quantity unchanged.
                        quantity = string.Format("{0} {1} - {2}", item.quantity, posUnit, item.osm_room_id.name);
                    }

                    var autoButton = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };

                    autoButton.Children.Add(new Image
                    {
                        Source = ImageSource.FromFile("control_osm.png"),
                        HeightRequest = Fontsheet.DefaultImgHeight,
                        WidthRequest = Fontsheet.DefaultImgWidth,
                    });

                    autoButton.Children.Add(new StackLayout
                    {
                        Padding = 5,
                        Spacing = 0,
                        Children =
                        {
                            new TELRIRIXLabel(quantity, false, false)
                            {
                                VerticalTextAlignment = TextAlignment.Center
                            },
                        }
                    });

                    autoButton.Children.Add(new Image
                    {
                        Source = ImageSource.FromFile("control_edit_color.png"),
                        HeightRequest = Fontsheet.DefaultImgHeight,
                        WidthRequest = Fontsheet.DefaultImgWidth,
                        HorizontalOptions = LayoutOptions.EndAndExpand
                    });

                    var sstatusLayout = autoButton;
                    m_OsmPosList.AddViews(sstatusLayout);

                    // Tapping a row passes that entry and its own room to the dialog, so it edits
                    // this entry instead of looking one up.
                    sstatusLayout.BindingContext = item;
                    sstatusLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => ShowOsmPosInputDialog(item.osm_room_id, item))
                    });
                }

                // The total is added only when GetItemCount reports more than two items. It is
                // added after this check, so the separator and total do not count toward it.
                if (m_OsmPosList.GetItemCount() > 2)
                {

                    var summaryButton = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };

                    summaryButton.Children.Add(new Image
                    {
                        Source = ImageSource.FromFile("control_sum.png"),
                        HeightRequest = Fontsheet.DefaultImgHeight + 3,
                        WidthRequest = Fontsheet.DefaultImgWidth + 3,
                    });

                    summaryButton.Children.Add(new TELRIRIXLabel(summeQuantity, true, false)
                    {
                        VerticalTextAlignment = TextAlignment.Center
                    });

                    var summaryLayout = summaryButton;
                    // A separator line goes before the total.
                    m_OsmPosList.AddViews(DataLayoutProvider.GetViewLineSeperator(), summaryLayout);
                }
            }
        }

        /// <summary>
        /// Opens the quantity popup. Called without arguments, it uses the room picker's selection
        /// and looks up the entry for that position and room. The lookup goes through the parent
        /// osm when one is cached, otherwise through the time flow.
        /// </summary>
        static async void ShowOsmPosInputDialog(osm_room roomObj = null, osm_pos osmPosObj = null)
        {
            // A position is required before anything else, otherwise an info alert is shown.
            if (m_BoqPosObject == null)
            {
                await m_ContentPage.DisplayAlert(TranslationType.Info.GetTranslation(), TranslationType.MeasPosFormFillPosErrText.GetTranslation(), TranslationType.MissingEntryText.GetTranslation());

                return;
            }

            // Without a room from the caller or the picker, an alert is shown and no dialog opens.
            if (roomObj == null)
            {
                roomObj = m_OsmRoomPicker.GetSelectedObject();
                if (roomObj == null)
                {
                    await m_ContentPage.DisplayAlert(TranslationType.Info.GetTranslation(), TranslationType.MeasPosFormMissMeasPosErrText.GetTranslation(), TranslationType.MissingEntryText.GetTranslation());

                    return;
                }
            }

            // An entry is searched for only when the caller passed none.
            if (roomObj != null && osmPosObj == null)
            {
                if (m_OsmObject != null)
                {
                    osmPosObj = OsmPosRepository.GetOsmPos(m_OsmObject, m_BoqPosObject, roomObj);
                }
                else
                {
                    osmPosObj = OsmPosRepository.GetOsmPos(m_TimeFlow, m_BoqPosObject, roomObj);
                }
            }

            // The dialog receives the room and the found entry, which may be null for a new one.
            var input_dlg = new OsmPosQuantityInputDialog(roomObj, osmPosObj);
            await m_ContentPage.Navigation.PushPopupAsync(input_dlg);

            // Called when the dialog reports a quantity and formula. Both values are shown in
            // their rows before saving.
            input_dlg.OsmPosInput = (room, quantity, formula) =>
            {
                bool isUpdate = false;
                // With no existing entry, a new osm_pos is created with the incident's company. If
                // the time flow exists but is not managed, the incident is saved first when
                // needed, and the stored time flow returned by FindOrCreateObject replaces the
                // field so later lookups use it.
                if (osmPosObj == null)
                {
                    m_OsmPosObject = new osm_pos { company_id = m_CIncidentObject.company_id };
                    if (m_TimeFlow != null && !m_TimeFlow.IsManaged)
                    {
                        if (!m_CIncidentObject.IsManaged)
                        {
                            RepositoryItem.CIncident.SaveObject(m_CIncidentObject);
                        }
                        m_TimeFlow = TimeFlowRepository.FindOrCreateObject(m_CIncidentObject);
                        m_OsmPosObject.time_flow_id = m_TimeFlow;
                    }
                }
                else
                {
                    // With an existing entry, only its quantity and formula are rewritten.
                    m_OsmPosObject = osmPosObj;
                    isUpdate = true;
                }

                m_Quantity.SetRightLabelText(quantity.ToString());
                m_CalcFormula.SetRightLabelText(formula);

                // isUpdate tells SaveOsmPosObject to keep the entry's links. The list is redrawn
                // afterwards to show the new value.
                SaveOsmPosObject(quantity, isUpdate);
                RenderOsmPos();
            };

            // Delete acts only on an existing entry. It removes the entry in its own write
            // transaction and then redraws the list.
            input_dlg.DoDeleteItem = (del) =>
            {
                if (osmPosObj != null)
                {
                    using (var transaction = CommonSettings.DbRepository.BeginWrite())
                    {
                        CommonSettings.DbRepository.Remove(osmPosObj);
                        transaction.Commit();
                    }

                    RenderOsmPos();

                    // When two or fewer items remain, the total row is not shown. The quantity and
                    // formula rows are cleared, the room prompt returns and the remembered room is
                    // forgotten.
                    if (m_OsmPosList.GetItemCount() <= 2)
                    {
                        m_Quantity.SetRightLabelText(string.Empty);
                        m_CalcFormula.SetRightLabelText(string.Empty);

                        m_OsmRoomPicker.SetText(TranslationType.SelectItemText.GetTranslation());

                        m_OsmRoomObject = null;
                    }
                }
            };
        }

        /// <summary>
        /// This method sets the values to the osm position edit frame.
        /// </summary>
        /// <param name="boqPosObj">This parameter is a object of the boq position.</param>
        /// <param name="osmPosObj">This is the object which is to be used to fill the GUI elements.</param>
        public static void SetOsmPosEditFrame(osm_pos osmPosObj, boq_pos boqPosObj, osm osmObj)
        {
            // The position is always replaced. The parent osm is taken only when none is cached,
            // so within one context the first osm passed in stays.
            m_BoqPosObject = boqPosObj;

            if (m_OsmObject == null)
            {
                m_OsmObject = osmObj;
            }

            m_PosLongTextLabel.ClearContent();

            // Set when the entry must stay read-only; it stops the later block from enabling the
            // inputs.
            bool isLocked = false;
            if (osmPosObj != null)
            {
                // Save current position object.
                m_OsmPosObject = osmPosObj;

                // For these types the stored seconds are shown as hours in both the quantity and
                // formula rows; for example, 7200 becomes 2.
                if (boqPosObj.pos_type == BoqPosType.BDYPosDetail ||
                    boqPosObj.pos_type == BoqPosType.BDYNewPartLabor)
                {
                    // Convert in hours.

                    double quantity = Math.Round((osmPosObj.quantity / 3600), 2);

                    m_Quantity.SetRightLabelText(quantity.ToString());
                    m_CalcFormula.SetRightLabelText(quantity.ToString());
                }
                else
                {
                    // Other types show the stored quantity and the saved formula text.
                    m_Quantity.SetRightLabelText(osmPosObj.quantity.ToString());
                    m_CalcFormula.SetRightLabelText(osmPosObj.calculation_formula);
                }

                // Both pickers are set from the entry's own room and position.
                m_OsmRoomPicker.SetSelectedObject(osmPosObj.osm_room_id, osmPosObj.osm_room_id.name);

                m_PosNrPicker.SetSelectedObject(osmPosObj.boq_pos_id, osmPosObj.boq_pos_id.pos_number);

                // Also fills the article row as a side effect.
                string quantityText = GetQuantityStringValue(osmPosObj.boq_pos_id);

                m_IncidentQuantity.SetRightText(quantityText);

                // Entries on a closed time flow, or on a customer-signed order when there is no
                // time flow, are read-only, so every input is disabled. The block further down
                // keeps them disabled.
                if ((m_TimeFlow != null && m_TimeFlow.closed_state == ClosedStateType.Closed) ||
                    (m_TimeFlow == null && osmPosObj.osm_id.signature_customer_image != null))
                {
                    m_OsmRoomPicker.SetToUnEnabled();
                    m_PosNrPicker.SetToUnEnabled();
                    m_Quantity.SetToUnEnabled();
                    m_CalcFormula.SetToUnEnabled();
                    isLocked = true;
                }
            }
            else if (boqPosObj != null)
            {
                // Position without an entry. The remembered room is preselected if there is one,
                // and quantity and formula start blank.
                m_OsmPosObject = null;
                if (m_OsmRoomObject != null)
                {
                    m_OsmRoomPicker.SetSelectedObject(m_OsmRoomObject, m_OsmRoomObject.name);
                }
                else
                {
                    m_OsmRoomPicker.SetText(TranslationType.SelectItemText.GetTranslation());
                }
                m_PosNrPicker.SetSelectedObject(boqPosObj, boqPosObj.pos_number);

                m_Quantity.SetRightLabelText(string.Empty);

                m_CalcFormula.SetRightLabelText(string.Empty);

                string quantityText = GetQuantityStringValue(boqPosObj);

                m_IncidentQuantity.SetRightText(quantityText);
            }

            // Parent number and state come from one repository call; the state label is shown only
            // when its text is not empty.
            if (boqPosObj != null)
            {
                string stateText;
                m_PosParentNumber.SetRightText(RepositoryItem.BoqPos.GetPosParentNumberAndState(m_CIncidentObject, boqPosObj, out stateText));

                m_PosParentState.Text = stateText;
                m_PosParentState.IsVisible = !string.IsNullOrEmpty(stateText);

                // The position's long text is shown under its title.
                m_PosLongTextLabel.AddLabelLine(boqPosObj.long_rich_text_id, "", false);

                // Calls SetToUnEnabled(true) on room, quantity and formula only for unlocked
                // entries, so a locked entry keeps the disabled state set above.
                if (!isLocked)
                {
                    m_OsmRoomPicker.SetToUnEnabled(true);
                    m_Quantity.SetToUnEnabled(true);
                    m_CalcFormula.SetToUnEnabled(true);
                }
            }
            else
            {
                // With no position, the inputs are disabled and the header rows are cleared.
                m_OsmRoomPicker.SetToUnEnabled();
                m_Quantity.SetToUnEnabled();
                m_CalcFormula.SetToUnEnabled();

                m_PosParentNumber.SetRightText(string.Empty);
                m_PosParentState.IsVisible = false;
            }

            // The list is redrawn on every call, and it is empty when no position is set.
            RenderOsmPos();
        }

        /// <summary>
        /// Writes the article number into the article row only when an article is set; otherwise
        /// the row keeps its earlier text. Returns the parent quantity and unit joined by a space,
        /// for example "12" and "m" give "12 m".
        /// </summary>
        static string GetQuantityStringValue(boq_pos boqPosObj)
        {
            if (boqPosObj.article_id != null)
            {
                m_PosArticleLstLabel.SetRightText(boqPosObj.article_id.number);
            }

            // Set the root quantity.
            string quantity = RepositoryItem.BoqPos.GetPosQuantityFromParent(m_CIncidentObject, boqPosObj);
            string posUnit = BoqPosUnitText.GetBoqPosArticleUnit(boqPosObj);

            return quantity + " " + posUnit;
        }

        /// <summary>
        /// Ensures there is a stored parent osm, built from the time flow or else from the
        /// incident, and then writes the current entry. The isUpdate flag controls whether the
        /// entry's links are set.
        /// </summary>
        static void SaveOsmPosObject(double quantity, bool isUpdate = false)
        {
            // Generate parent osm object (measure order)
            if (m_OsmObject == null)
            {
                if (m_TimeFlow != null)
                {
                    m_OsmObject = OsmRepository.FindOrCreateOsm(m_TimeFlow, true);
                }
                else
                {
                    m_OsmObject = OsmRepository.FindOrCreateOsm(m_CIncidentObject, true);
                }
            }

            // The parent is saved if not yet managed, so the entry links to a stored object.
            if (!m_OsmObject.IsManaged)
            {
                OsmRepository.SaveOsmObject(m_OsmObject);
            }

            // A closed time flow, or a customer-signed osm when there is no time flow, ends the
            // save silently, without a success message.
            if ((m_TimeFlow != null && m_TimeFlow.closed_state == ClosedStateType.Closed) ||
                (m_TimeFlow == null && m_OsmObject.signature_customer))
            {
                return;
            }

            // Save measure osm position.
            if (m_OsmPosObject != null)
            {
                using (var transaction = CommonSettings.DbRepository.BeginWrite())
                {
                    // New entries get links to the time flow, position, parent osm and picked
                    // room; updates keep their existing links.
                    if (!isUpdate)
                    {
                        m_OsmPosObject.time_flow_id = m_TimeFlow;
                        m_OsmPosObject.boq_pos_id = m_BoqPosObject;
                        m_OsmPosObject.osm_id = m_OsmObject;
                        m_OsmPosObject.osm_room_id = m_OsmRoomPicker.SelectedObject;
                        m_OsmPosObject.boq_pos_id = m_PosNrPicker.SelectedObject;
                    }

                    // Hours entered for these types are stored as seconds, for example 1.5 becomes
                    // 5400, and the formula becomes that seconds figure. Other types store the
                    // number and the formula row's text.
                    if (m_OsmPosObject.boq_pos_id.pos_type == BoqPosType.BDYPosDetail ||
                        m_OsmPosObject.boq_pos_id.pos_type == BoqPosType.BDYNewPartLabor)
                    {
                        m_OsmPosObject.quantity = quantity * 3600;
                        m_OsmPosObject.calculation_formula = (quantity * 3600).ToString();
                    }
                    else
                    {
                        m_OsmPosObject.quantity = quantity;
                        m_OsmPosObject.calculation_formula = m_CalcFormula.GetRightLabelText();
                    }

                    // The entry is saved and committed inside the transaction, and success is
                    // shown after it closes.
                    CommonSettings.DbRepository.SaveObj(m_OsmPosObject);
                    transaction.Commit();
                }

                // Show success dialog.
                UserDialogs.ShowSuccess(TranslationType.SavedFormInfo);
            }
        }

        /// <summary>
        /// Checks that a position is set and, when the room picker is visible, that a room is
        /// picked. Each missing input shows an alert and stops.
        /// </summary>
        static async void OnSaveButtonClicked(object sender, EventArgs args)
        {
            if (m_BoqPosObject == null)
            {
                await m_ContentPage.DisplayAlert(TranslationType.Info.GetTranslation(), TranslationType.MeasPosFormFillPosErrText.GetTranslation(), TranslationType.MissingEntryText.GetTranslation());

                return;
            }

            if (m_OsmRoomPicker.IsVisible && m_OsmRoomPicker.SelectedObject == null)
            {
                await m_ContentPage.DisplayAlert(TranslationType.Info.GetTranslation(), TranslationType.MeasPosFormMissPosRoomErrText.GetTranslation(), TranslationType.MissingEntryText.GetTranslation());

                return;
            }

            // Check the quantity input.
            double quantity = 0;
            if (quantity == 0)
            {
                await m_ContentPage.DisplayAlert(TranslationType.Info.GetTranslation(), TranslationType.MeasPosFormMissQttErrText.GetTranslation(), TranslationType.MissingEntryText.GetTranslation());
                return;
            }

            // An entry that is not yet stored is created if missing and linked to a stored time
            // flow, as in the dialog callback.
            if (m_OsmPosObject == null || !m_OsmPosObject.IsManaged)
            {
                if (m_OsmPosObject == null)
                {
                    m_OsmPosObject = new osm_pos { company_id = m_CIncidentObject.company_id };
                }
                if (m_TimeFlow != null && !m_TimeFlow.IsManaged)
                {
                    if (!m_CIncidentObject.IsManaged)
                    {
                        RepositoryItem.CIncident.SaveObject(m_CIncidentObject);
                    }
                    m_TimeFlow = TimeFlowRepository.FindOrCreateObject(m_CIncidentObject);
                    m_OsmPosObject.time_flow_id = m_TimeFlow;
                }
            }

            SaveOsmPosObject(quantity);
        }

        /// <summary>
        /// Opens a numeric text popup prefilled with the current formula, with the incident
        /// quantity as its info text. Android gets the telephone keyboard.
        /// </summary>
        static async void ShowCalcFormula()
        {
            string old_text = m_CalcFormula.GetRightLabelText();

            var dialog = new TextInputDialog(old_text, Keyboard.Numeric, false);
            dialog.SetInfoText(TranslationType.MeasPosFormIqttTitle.GetTranslation() + ": " + m_IncidentQuantity.GetRightText());

            if (CommonSettings.IsAndroid)
            {
                dialog.SetKeyBorad(Keyboard.Telephone);
            }
            await m_ContentPage.Navigation.PushPopupAsync(dialog);

            // Empty or unchanged text is ignored. Otherwise CalcOsmForm evaluates it, and only a
            // non-empty result updates the quantity and formula rows; nothing is saved here.
            dialog.DoGetText = (text) =>
            {
                if (!string.IsNullOrEmpty(text) && text != old_text)
                {
                    double quantityResult;
                    string result = CalcOsmForm.GetCalcOsmFormula(text, out quantityResult);
                    if (!string.IsNullOrEmpty(result))
                    {
                        m_Quantity.SetRightLabelText(quantityResult.ToString());
                        m_CalcFormula.SetRightLabelText(result);
                    }
                }
            };
        }

        /// <summary>
        /// Shows the position's long text in a popup only when a position is set and its text is
        /// not empty. The push is not awaited.
        /// </summary>
        static void ShowLongText()
        {
            if (m_BoqPosObject != null)
            {
                var longText = m_BoqPosObject.long_rich_text_id;
                if (!string.IsNullOrEmpty(longText))
                {
                    var ccd = new TextDialog(TranslationType.BLongText.GetTranslation(), longText);
                    m_ContentPage.Navigation.PushPopupAsync(ccd);
                }
            }
        }
    }
}

/*
 * Shows a popup for creating or editing one osm_pos record, with a room picker, a position picker,
 * a quantity entry and a tappable formula row, and writes the result to the Realm database on
 * save. The constructor fills the controls from the passed record or from a fresh unmanaged one.
 * It makes them read-only when the booked time flow is closed by cost accounting or, with no time
 * flow, when the record's osm carries a customer signature; the same test guards the formula
 * editor and saving. Formula text is evaluated by CalcOsmForm, which the other quantity dialog
 * also uses. Saving reports the record through GetOsmPos, deleting only raises DoDeleteItem, and
 * both close the popup.
 */
using System;
using NCalc;
using Realms;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Utilities;
using DorveRio.Ui.Component;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Dialog
{
    public class OsmPosDialog : PopupProvider
    {
        private c_incident m_CIncidentObject;
        /// <summary>
        /// May be null; on first save of a new record an unmanaged time flow is replaced by the
        /// stored one that FindOrCreateObject returns.
        /// </summary>
        private time_flow m_BookedTimeFlow;
        /// <summary>
        /// Record being edited; never null after the constructor, and managed only when it already
        /// exists in the database, which decides delete visibility and the first-save handling.
        /// </summary>
        private osm_pos m_OsmPosObject;
        private boq_pos m_BoqPosObject;

        private TELRIRIXSelectListObjectLayout<osm_room>    m_OsmRoomPicker;
        private TELRIRIXSelectListObjectLayout<boq_pos>     m_PosNrPicker;

        private TELRIRIXEntryLayout     m_Quantity;
        private TELRIRIXRightButtonLayout m_CalcFormula;
        private TELRIRIXTextLayout      m_OldQuantity;

        /// <summary>
        /// Raised only after a successful save, with the written record.
        /// </summary>
        public Action<osm_pos> GetOsmPos;
        /// <summary>
        /// Raised with true only when the user confirms deletion; removing the record is left to
        /// the subscriber.
        /// </summary>
        public Action<bool>    DoDeleteItem;

        public OsmPosDialog(c_incident cincidentObject,
                            time_flow timeFlowObject,
                            osm_pos osmPosObject, 
                            boq_pos boqPosObj, 
                            osm_room lastOsmRoomObj = null) : base(false)
        {
            m_CIncidentObject = cincidentObject;
            m_BookedTimeFlow = timeFlowObject;
            m_OsmPosObject = osmPosObject;
            m_BoqPosObject = boqPosObj;

            // A new record starts with the last used room, the given position, zero quantity and
            // an empty formula, and stays unmanaged until SaveOsmPosObject stores it.
            if (m_OsmPosObject == null)
            {
                m_OsmPosObject = new osm_pos()
                {
                    osm_room_id = lastOsmRoomObj,
                    quantity = 0,
                    boq_pos_id = boqPosObj,
                    calculation_formula = string.Empty
                };
            }

            m_OsmRoomPicker = new TELRIRIXSelectListObjectLayout<osm_room>(TranslationManager.GetTranslation(TranslationType.Room),
                                                                      TranslationManager.GetTranslation(TranslationType.SearchTermMin2Chars),
                                                                      Title + "/" + TranslationManager.GetTranslation(TranslationType.Room), 
                                                                      true);

            m_OsmRoomPicker.SetSelectListPageInfo(RepositoryItem.OsmRoom,
                                                  OsmRoomTemplate.GetOsmRoomTemplate,
                                                  m_CIncidentObject, null);

            m_OsmRoomPicker.SetToUnEnabled(false, false);

            m_PosNrPicker = new TELRIRIXSelectListObjectLayout<boq_pos>(TranslationManager.GetTranslation(TranslationType.Pos),
                                                                   TranslationManager.GetTranslation(TranslationType.SearchTermMin2Chars),
                                                                   Title + "/" + TranslationManager.GetTranslation(TranslationType.Pos), 
                                                                   true);
            m_PosNrPicker.SetSelectListPageInfo(RepositoryItem.BoqPos, BoqPosTemplate.GetTemplate(true, false),
                                                m_CIncidentObject, null);

            m_PosNrPicker.SetToUnEnabled(false, false);

            m_Quantity = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Quantity),
                                            Keyboard.Numeric,
                                            "", "");
            // Completing the keyboard action on the quantity entry runs the same path as the save
            // button.
            m_Quantity.OnEntryActionComplet = DoSaveClicked;

            if (CommonSettings.IsAndroid)
                m_Quantity.SetKeyBorad(Keyboard.Telephone);

            m_OldQuantity = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.OldQuantity), string.Empty);

            m_CalcFormula = new TELRIRIXRightButtonLayout(TranslationManager.GetTranslation(TranslationType.OsmPosCalcFormula), string.Empty, true);
            // Tapping the formula row opens the formula editor; ShowCalcFormula itself ignores
            // taps while the record is read-only.
            m_CalcFormula.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => ShowCalcFormula())
            });

            TELRIRIXTextLayout pos_text_label = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.Text), string.Empty);
            pos_text_label.SetLayoutHeightAdd(10);

            TELRIRIXTextLayout pos_article_lst_label = new TELRIRIXTextLayout(TranslationManager.GetTranslation(TranslationType.CtlgNumber), string.Empty);

            TELRIRIXButton saveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.SaveText)
            };

            saveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            saveButton.Clicked += OnSaveButtonClicked;

            // The delete button appears only for records already stored in the database, since a
            // new unmanaged record has nothing to delete.
            TELRIRIXButton deleteButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Delete),
                BackgroundColor = Stylesheet.ActionWarningColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = (m_OsmPosObject != null && m_OsmPosObject.IsManaged)
            };
            deleteButton.Clicked += DeleteButtonClick;

            bool isReadOnly = false;

            // Existing records load room, position, texts and quantities; a new record only
            // preselects the last room, if one was given.
            if (m_OsmPosObject != null && m_OsmPosObject.IsManaged)
            {
                m_OsmRoomPicker.SetSelectedObject(m_OsmPosObject.osm_room_id, m_OsmPosObject.osm_room_id.name);
                m_PosNrPicker.SetSelectedObject(m_OsmPosObject.boq_pos_id, m_OsmPosObject.boq_pos_id.pos_number);

                pos_text_label.SetRightText(m_OsmPosObject.boq_pos_id.short_rich_text_id);

                // For hour-type positions the stored quantity is 3600 times the displayed figure,
                // so it is divided back and rounded to two places, e.g. 5400 shows as 1.5; the
                // formula row then shows that figure instead of the stored formula.
                if (m_OsmPosObject.boq_pos_id.pos_type == Calnotor.ERP.Shared.BoqPosType.Hour ||
                    m_OsmPosObject.boq_pos_id.pos_type == Calnotor.ERP.Shared.BoqPosType.HourAdd)
                {
                    var quantity = Math.Round((m_OsmPosObject.quantity / 3600), 2);
                    m_Quantity.SetTextValue(quantity.ToString());
                    m_CalcFormula.SetRightLabelText(quantity.ToString());
                } 
                else 
                {
                    m_Quantity.SetTextValue(m_OsmPosObject.quantity.ToString());
                    m_CalcFormula.SetRightLabelText(m_OsmPosObject.calculation_formula);
                }

                if (m_OsmPosObject.boq_pos_id.article_id != null)
                {
                    pos_article_lst_label.SetRightText(m_OsmPosObject.boq_pos_id.article_id.number);
                }

                // The old quantity comes from the parent position and gets the unit text appended
                // after two spaces, taking the article's unit first and the position's own unit
                // only when there is no article or the article has no unit.
                var tmpText = RepositoryItem.BoqPos.GetPosQuantityFromParent(m_CIncidentObject, m_OsmPosObject.boq_pos_id);
                var boqPos = m_OsmPosObject.boq_pos_id;
                if (boqPos.article_id != null)
                {
                    if (boqPos.article_id.article_unit_id != null)
                        tmpText = tmpText + "  " + boqPos.article_id.article_unit_id.unit_text;
                    else if (boqPos.article_unit_id != null)
                        tmpText = tmpText + "  " + boqPos.article_unit_id.unit_text;
                }
                else if (boqPos.article_unit_id != null)
                {
                    tmpText = tmpText + "  " + boqPos.article_unit_id.unit_text;
                }
                m_OldQuantity.SetRightText(tmpText);

                // Read-only when the time flow is closed by cost accounting, or when there is no
                // time flow and the osm is signed by the customer; all inputs are disabled, the
                // delete and close row is hidden, and the save button only closes.
                if ((m_BookedTimeFlow != null && m_BookedTimeFlow.closed_state == Calnotor.ERP.Shared.ClosedStateType.CLOSED_BY_COST_ACCOUNTING) ||
                    (m_BookedTimeFlow == null && m_OsmPosObject.osm_id.signature_customer))
                {
                    m_OsmRoomPicker.SetToUnEnabled(false, false);
                    m_PosNrPicker.SetToUnEnabled(false, false);
                    m_Quantity.SetEntryEnable(false);
                    m_CalcFormula.SetToUnEnabled(false, false);
                    isReadOnly = true;
                    saveButton.SetButtonText(TranslationManager.GetTranslation(TranslationType.Close));
                }
            }
            else if (lastOsmRoomObj != null)
            {
                m_OsmRoomPicker.SetSelectedObject(lastOsmRoomObj, lastOsmRoomObj.name);
            }

            // Choosing another position refreshes the text and old quantity, and changes the
            // catalogue number only when the new position has an article; no unit suffix is
            // appended on this path.
            m_PosNrPicker.OnRightLabelChanged = (boq_pos obj) =>
            {
                pos_text_label.SetRightText(obj.short_rich_text_id);
                if (obj.article_id != null)
                {
                    pos_article_lst_label.SetRightText(obj.article_id.number);
                }

                m_OldQuantity.SetRightText(RepositoryItem.BoqPos.GetPosQuantityFromParent(m_CIncidentObject, obj));
            };

            // Every quantity edit copies the typed text into the formula row, so a formula shown
            // earlier is replaced by the plain number.
            m_Quantity.OnRightEntryChanged = (txt) =>
            {
                m_CalcFormula.SetRightLabelText(m_Quantity.GetTextValue());
            };

            m_Quantity.SetFocus();

            // Delete and CloseButton share one row, which is hidden entirely in read-only mode.
            StackLayout btnLayout = new StackLayout
            {
                Padding = new Thickness(0,10,0,10),
                Spacing = 15,
                Orientation = StackOrientation.Horizontal,
                IsVisible = !isReadOnly,
                Children =
                {
                    deleteButton,
                    CloseButton
                }
            };

            StackLayout layoutList = new StackLayout
            {
                Padding = new Thickness(0,5,0,0),
                Spacing = 10,
                Children =
                {   
                    m_OsmRoomPicker,
                    m_PosNrPicker,
                    m_Quantity,
                    m_CalcFormula,
                    DataLayoutProvider.GetLineSeperator(),
                    m_OldQuantity,          
                    pos_article_lst_label,
                    pos_text_label,
                    DataLayoutProvider.GetEmptyComponent(),
                    saveButton,
                    btnLayout
                }
            };

            TELRIRIXTitleFrame titleframe = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Position), string.Empty);
            titleframe.AddLayout(layoutList);

            Content = new ContentView
            {
                Content = (new PopupProvider(false)).GetPopupBase(titleframe)
            };
        }

        /// <summary>
        /// Opens a text input popup seeded with the current formula row text and showing the old
        /// quantity as info. A non-empty entry that differs from that text is evaluated with
        /// CalcOsmForm. On success both the quantity and the formula row are updated; otherwise an
        /// error alert is shown and nothing changes.
        /// </summary>
        private async void ShowCalcFormula()
        {          
            // Unlike the constructor and save checks, a time flow counts as closed here only when
            // it is also managed.
            if ((m_BookedTimeFlow != null && m_BookedTimeFlow.IsManaged && m_BookedTimeFlow.closed_state == Calnotor.ERP.Shared.ClosedStateType.CLOSED_BY_COST_ACCOUNTING) ||
                    (m_BookedTimeFlow == null && m_OsmPosObject.osm_id.signature_customer))
            {
                return;
            }

            string old_text = m_CalcFormula.GetRightLabelText();

            var dialog = new TextInputDialog(old_text, Keyboard.Numeric);
            dialog.SetInfoText(TranslationManager.GetTranslation(TranslationType.OldQuantity) + ": " + m_OldQuantity.GetRightText());

            if (CommonSettings.IsAndroid)
                dialog.SetKeyBorad(Keyboard.Telephone);

            await Navigation.PushPopupAsync(dialog);

            // The callback is assigned after the popup has been pushed and awaited; empty text or
            // text equal to the previous formula is ignored, so confirming unchanged text keeps
            // the current quantity.
            dialog.DoGetText = (string text) =>
            {
                if (!string.IsNullOrEmpty(text) && text != old_text)
                {
                    var calculatedText = CalcOsmForm.GetCalcOsmFormula(text, out double quantity);
                    if (!string.IsNullOrEmpty(calculatedText))
                    {
                        m_Quantity.SetTextValue(quantity.ToString());
                        m_CalcFormula.SetRightLabelText(calculatedText);
                    }
                    else
                    {
                        DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Die eingegebene Menge ist Fehlerhaft.", TranslationManager.GetTranslation(TranslationType.Ok));
                    }
                }
            };
        }

        /// <summary>
        /// Writes the picker selections and the quantity into the record inside one Realm write
        /// transaction, which Realm requires for changing managed objects; an exception before
        /// Commit leaves the changes uncommitted.
        /// </summary>
        private void SaveOsmPosObject(double quantity)
        {
            using (var transaction = CommonSettings.DbRepository.BeginWrite())
            {
                m_OsmPosObject.time_flow_id = m_BookedTimeFlow;
                m_OsmPosObject.osm_room_id = m_OsmRoomPicker.SelectedObject;
                // When the position picker has no selection, the record keeps the position it was
                // created or loaded with.
                m_OsmPosObject.boq_pos_id = m_PosNrPicker.SelectedObject ?? m_OsmPosObject.boq_pos_id;

                // Hour-type positions store the entered figure times 3600 and also use that
                // product as formula text, e.g. 1.5 becomes quantity 5400 and formula "5400";
                // other types store the figure and the formula row text unchanged.
                if (m_OsmPosObject.boq_pos_id.pos_type == Calnotor.ERP.Shared.BoqPosType.Hour ||
                    m_OsmPosObject.boq_pos_id.pos_type == Calnotor.ERP.Shared.BoqPosType.HourAdd)
                {
                    m_OsmPosObject.quantity = quantity * 3600;
                    m_OsmPosObject.calculation_formula = (quantity * 3600).ToString();
                }
                else
                {
                    m_OsmPosObject.quantity = quantity;
                    m_OsmPosObject.calculation_formula = m_CalcFormula.GetRightLabelText();
                }

                CommonSettings.DbRepository.SaveObj(m_OsmPosObject);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Checks run in order: read-only records just close the popup, a visible room picker needs
        /// a selection, and a quantity of zero is rejected. Only then is the record written,
        /// reported through GetOsmPos, and the popup closed.
        /// </summary>
        private void OnSaveButtonClicked(object sender, EventArgs args)
        {
            if ((m_BookedTimeFlow != null && m_BookedTimeFlow.closed_state == Calnotor.ERP.Shared.ClosedStateType.CLOSED_BY_COST_ACCOUNTING) ||
                    (m_BookedTimeFlow == null && m_OsmPosObject.osm_id.signature_customer))
            {
                Navigation.PopPopupAsync();
                return;
            }

            if (m_OsmRoomPicker.IsVisible && m_OsmRoomPicker.SelectedObject == null)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error),
                             TranslationManager.GetTranslation(TranslationType.NoRoomSelectedText),
                             TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            double quantity = m_Quantity.GetDoubleValue();
            if (quantity == 0)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error),
                             TranslationManager.GetTranslation(TranslationType.OsmPosCalcFormulaRedo),
                             TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            // A new record booked against an unstored time flow first persists the incident if
            // needed, then swaps in the time flow FindOrCreateObject returns for that incident, so
            // the saved record links to a stored time flow.
            if (!m_OsmPosObject.IsManaged && m_BookedTimeFlow != null && !m_BookedTimeFlow.IsManaged)
            {
                if (!m_CIncidentObject.IsManaged)
                {
                    RepositoryItem.CIncident.SaveObject(m_CIncidentObject);
                }

                m_BookedTimeFlow = TimeFlowRepository.FindOrCreateObject(m_CIncidentObject);
            }

            SaveOsmPosObject(quantity);

            GetOsmPos?.Invoke(m_OsmPosObject);
            Navigation.PopPopupAsync();
        }

        /// <summary>
        /// Lets the entry's parameterless completion callback reuse the save handler.
        /// </summary>
        private void DoSaveClicked()
        {
            OnSaveButtonClicked(null, null);
        }

        /// <summary>
        /// Asks for confirmation, raises DoDeleteItem only on yes, and closes the popup whichever
        /// answer was given.
        /// </summary>
        private async void DeleteButtonClick(object sender, EventArgs args)
        {
            bool answer = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.RemoveRoom),
                                             TranslationManager.GetTranslation(TranslationType.DoYouWantToDeleteTheSelectedRoom),
                                             TranslationManager.GetTranslation(TranslationType.Yes),
                                             TranslationManager.GetTranslation(TranslationType.Cancel));

            if (answer)
            {
                DoDeleteItem?.Invoke(true);
            }

            await Navigation.PopPopupAsync();
        }
    }

    /// <summary>
    /// Turns typed quantity formulas into a number with NCalc, honouring the current culture's
    /// number separators.
    /// </summary>
    public static class CalcOsmForm
    {
        /// <summary>
        /// Maps x to * and : to /, then parses with NCalc. On parse errors it returns an empty
        /// string and leaves quantity at 0. Otherwise it returns NCalc's text of the parsed
        /// expression, with dots mapped back to the culture's decimal separator, and sets quantity
        /// to its value. With comma decimals, "2,5x4" becomes "2.5*4" and yields 10.
        /// </summary>
        public static string GetCalcOsmFormula(string newValue, out double quantity)
        {
            quantity = 0;

            var oldValue = newValue;
            var decSepStr2 = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            var decSepStr = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Group separators are removed before the decimal separator is mapped, so in a culture
            // that groups with dots a typed "1.5" reaches NCalc as "15".
            newValue = newValue.Replace(decSepStr2, string.Empty);
            if (decSepStr != ".")
            {
                newValue = newValue.Replace(decSepStr, ".");
            }

            newValue = newValue.Replace('x', '*');
            newValue = newValue.Replace(':', '/');

            var expression = new Expression(newValue);

            if (expression.HasErrors())
            {
                oldValue = string.Empty;
            }
            else
            {
                oldValue = expression.ParsedExpression.ToString();
                quantity = Convert.ToDouble(expression.Evaluate());
            }

            return oldValue.Replace(".", decSepStr);
        }
    }
}

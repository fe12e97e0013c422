/*
 * Shows a small popup that takes a quantity or formula for a fixed room and hands the evaluated
 * result to the caller without writing to the database. The room is displayed but disabled. An
 * existing record prefills quantity and formula, and the quantity entry mirrors each edit into the
 * formula entry. Saving evaluates the formula entry through CalcOsmForm and, on success, passes
 * the room, the quantity and the formula text to OsmPosInput; deleting only raises DoDeleteItem
 * after confirmation.
 */
using System;
using Realms;
using Xamarin.Forms;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Ui.Utilities;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Dialog
{
    public class OsmPosQuantityInputDialog : PopupProvider
    {
        private TELRIRIXEntryLayout  m_OsmPosRoom;
        private TELRIRIXEntryLayout  m_Quantity;
        private TELRIRIXEntryLayout  m_CalcFormula;

        private osm_room m_OsmRoomObject;

        /// <summary>
        /// Receives the room, the evaluated figure as entered with no 3600 scaling for hour
        /// positions, and the formula text returned by CalcOsmForm.
        /// </summary>
        public Action<osm_room, double, string> OsmPosInput;
        public Action<bool> DoDeleteItem;

        public OsmPosQuantityInputDialog(osm_room room, osm_pos osmPosObj = null) : base(false)
        {
            m_OsmRoomObject = room;

            m_OsmPosRoom = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Room), Keyboard.Text, room.name);
            m_OsmPosRoom.SetEntryEnable(false);

            m_Quantity = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Quantity),
                                            Keyboard.Numeric,
                                            "", "");

            m_CalcFormula = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.OsmPosCalcFormula),
                                            Keyboard.Numeric, "");

            if (CommonSettings.IsAndroid)
            {
                m_Quantity.SetKeyBorad(Keyboard.Telephone);
                m_CalcFormula.SetKeyBorad(Keyboard.Telephone);
            }

            m_Quantity.OnEntryActionComplet = DoSaveClicked;
            m_CalcFormula.OnEntryActionComplet = DoSaveClicked;

            // An existing record prefills both entries; hour-type positions show the stored
            // quantity divided by 3600 and rounded to two places, e.g. 7200 shows as 2, in both
            // fields.
            if (osmPosObj != null)
            {
                if (osmPosObj.boq_pos_id.pos_type == BoqPosType.Hour || osmPosObj.boq_pos_id.pos_type == BoqPosType.HourAdd)
                {
                    var quantity = Math.Round((osmPosObj.quantity / 3600), 2);
                    m_Quantity.SetTextValue(quantity.ToString());
                    m_CalcFormula.SetTextValue(quantity.ToString());
                }
                else
                {
                    m_Quantity.SetTextValue(osmPosObj.quantity.ToString());
                    m_CalcFormula.SetTextValue(osmPosObj.calculation_formula);
                }
            }

            // Typing a quantity overwrites the formula entry, which is the field saving actually
            // evaluates.
            m_Quantity.OnRightEntryChanged = (txt) =>
            {
                m_CalcFormula.SetTextValue(m_Quantity.GetTextValue());
            };

            TELRIRIXButton saveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.SaveText)
            };

            saveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            saveButton.Clicked += OnSaveButtonClicked;

            // The flag passed for the delete and close row is true only for an existing stored
            // record.
            StackLayout btnLayout = GetDelCloseButtonLayout(osmPosObj != null && osmPosObj.IsManaged, out TELRIRIXButton deleteButton);
            deleteButton.Clicked += DeleteButtonClick;

            StackLayout layoutList = new StackLayout
            {
                Padding = new Thickness(0,5,0,0),
                Spacing = 10,
                Children =
                {   
                    m_OsmPosRoom,
                    m_Quantity,
                    m_CalcFormula,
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
        /// Saving reads the formula entry, not the quantity entry. Empty text is rejected. Any
        /// result of zero or below shows an error and resets the quantity entry to 0; this includes
        /// a formula that fails to parse, which leaves quantity at 0.
        /// </summary>
        private void OnSaveButtonClicked(object sender, EventArgs args)
        {
            var calcFormula = m_CalcFormula.GetTextValue();

            if (string.IsNullOrEmpty(calcFormula))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Bitte geben Sie eine Menge ein!", TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            var calculatetdQuantity = CalcOsmForm.GetCalcOsmFormula(calcFormula, out double quantity);
            if (quantity <= 0)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Error), "Die Mengen darf nicht 0 sein!", TranslationManager.GetTranslation(TranslationType.Ok));
                m_Quantity.SetTextValue("0");
                return;
            }

            OsmPosInput?.Invoke(m_OsmRoomObject, quantity, calculatetdQuantity);
            Navigation.PopPopupAsync();
        }

        private void DoSaveClicked()
        {
            OnSaveButtonClicked(null, null);
        }

        /// <summary>
        /// Confirms first, raises DoDeleteItem only on yes, and closes the popup either way.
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
}

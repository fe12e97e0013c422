/*
 * A stock position filter bar holding three fixed check boxes, one per stock filter state. The
 * constructor creates them unlabeled with white text. AddCheckBox later picks the box matching a
 * state, gives it its label and checked state, and places it in the inherited layout, so a box
 * appears only after it has been added. SetBoxUnChecked and GetChecked look up the same box by
 * state, while label changes and the check box object go through the stock place box alone.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
	public class TELRIRIXFilterStockPos : TELRIRIXFilterFrame
	{
		TELRIRIXCheckBox m_PosStockPlace;
		TELRIRIXCheckBox m_StocktakePosHide;
		TELRIRIXCheckBox m_StocktakePosShow;

        public TELRIRIXFilterStockPos(bool isVisible) : base(isVisible)
        {
			m_PosStockPlace = new TELRIRIXCheckBox(string.Empty);
			m_PosStockPlace.SetTextColor(Color.White);

			m_StocktakePosHide = new TELRIRIXCheckBox(string.Empty, true);
			m_StocktakePosHide.SetTextColor(Color.White);

			m_StocktakePosShow = new TELRIRIXCheckBox(string.Empty);
			m_StocktakePosShow.SetTextColor(Color.White);

			// Both the inner layout padding and the frame padding are zeroed, and the height is
			// fixed to the shared component height, so the bar lines up with the header
			// background.
			m_Layout.Padding = 0;
			BackgroundColor = Stylesheet.HeaderBackColor;
            Padding = 0;

			HeightRequest = Fontsheet.DefaultComponentHeight;
        }

		/// <summary>
		/// Adds the check box.
		/// </summary>
		/// <returns>The check box.</returns>
		/// <param name="state">State.</param>
		/// <param name="labelText">Label text.</param>
		/// <param name="isChecked">If set to <c>true</c> is checked.</param>
		public override StackLayout AddCheckBox(FilterState state, string labelText, bool isChecked = false)
		{
			// Only the three stock states are handled here. The matching box is reused rather than
			// recreated, so its label and checked flag are overwritten on each call.
			TELRIRIXCheckBox checkBox = null;

			if (state == FilterState.StockPosPlace)
			{
				checkBox = m_PosStockPlace;
				m_PosStockPlace.ChangeLabelText(labelText);
				m_PosStockPlace.IsChecked = isChecked;
			}
			else if (state == FilterState.StocktakePosHideRecord)
			{
				checkBox = m_StocktakePosHide;
				m_StocktakePosHide.ChangeLabelText(labelText);
				m_StocktakePosHide.IsChecked = isChecked;
			}
			else if (state == FilterState.StocktakePosShowRecord)
			{
				checkBox = m_StocktakePosShow;
				m_StocktakePosShow.ChangeLabelText(labelText);
				m_StocktakePosShow.IsChecked = isChecked;
			}

			checkBox.SetPadding(0, 0);
			m_Layout.Children.Add(checkBox);
			return checkBox;
		}

		public override void SetBoxUnChecked(FilterState? state)
		{
			// SetChecked is called only when the box is currently checked, so an unchecked box
			// stays unchecked. A null state, or any state other than the three stock states, does
			// nothing.
			if (state == FilterState.StockPosPlace)
			{
				if (m_PosStockPlace != null && m_PosStockPlace.IsChecked)
					m_PosStockPlace.SetChecked();
			}
			else if (state == FilterState.StocktakePosHideRecord)
			{
				if (m_StocktakePosHide != null && m_StocktakePosHide.IsChecked)
					m_StocktakePosHide.SetChecked();
			}
			else if (state == FilterState.StocktakePosShowRecord)
			{
				if (m_StocktakePosShow != null && m_StocktakePosShow.IsChecked)
					m_StocktakePosShow.SetChecked();
			}
		}

		/// <summary>
		/// Gets the checked.
		/// </summary>
		/// <returns><c>true</c>, if checked was gotten, <c>false</c> otherwise.</returns>
		public override bool GetChecked(FilterState state)
		{
			if (state == FilterState.StockPosPlace)
				return m_PosStockPlace.IsChecked;
			else if (state == FilterState.StocktakePosHideRecord)
				return m_StocktakePosHide.IsChecked;
			else if (state == FilterState.StocktakePosShowRecord)
				return m_StocktakePosShow.IsChecked;
            
			// Any state other than the three stock states reads as unchecked.
			return false;
		}

		/// <summary>
		/// Change the label text
		/// </summary>
		/// <param name="text">Text.</param>
		public override void ChangeLabelText(string text, object textObj = null)
		{
			// Only the stock place box is relabelled; the other two keep the text given in
			// AddCheckBox.
			m_PosStockPlace.ChangeLabelText(text, textObj);
		}

		/// <summary>
		/// Gets the check box.
		/// </summary>
		/// <returns>The check box.</returns>
		public object GetCheckBoxObject()
		{
			return m_PosStockPlace.GetCheckBoxObject();
		}
	}
}

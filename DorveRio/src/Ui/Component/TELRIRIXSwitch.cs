using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    /// <summary>
    /// Label placed left of a switch, pushed to the end of the row; read state through Switch.
    /// </summary>
    public class TELRIRIXSwitch : StackLayout
    {
        private readonly TELRIRIXLabel m_Label;
        public readonly Switch Switch;

        /// <summary>
        /// Diese TELRIRIXSwitch ist im Grunde ein Switch
        /// </summary>
        /// <param name="text">Der Text der neben den Switch steht</param>
        /// <param name="IsToggled">Ist der switch an oder aus</param>
         public TELRIRIXSwitch(string text, bool IsToggled)
        {
            m_Label = new TELRIRIXLabel() { Text = text };
            Switch = new Switch() { IsToggled = IsToggled };
  
            this.Orientation = StackOrientation.Horizontal;
            this.HorizontalOptions = LayoutOptions.EndAndExpand;
            
            this.Children.Add(m_Label);
            this.Children.Add(Switch);           
        }
    }
}

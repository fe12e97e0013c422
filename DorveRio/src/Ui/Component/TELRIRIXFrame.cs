using Xamarin.Forms;
using DorveRio.Common;

namespace DorveRio.Ui.Component
{
	/// <summary>
	/// Common frame class with a fixed padding; the shadow is disabled on iOS.
	/// </summary>
	public class TELRIRIXFrame : Frame
	{
		/// <summary>
		/// Fixed padding of 15 horizontally and 10 vertically.
		/// </summary>
		public TELRIRIXFrame()
		{
			Padding = new Thickness(15, 10);

			// On other platforms the frame keeps its default shadow setting.
			if (CommonSettings.IsIOS)
				HasShadow = false;
		}
	}
}

/*
 * Popup page type that adds no members or behaviour to PopupPage.
 */
using Rg.Plugins.Popup.Pages;

namespace DorveRio.Ui.Extensions
{
	public class PageModalPage : PopupPage
	{
		public PageModalPage()
		{
		}
	}
}

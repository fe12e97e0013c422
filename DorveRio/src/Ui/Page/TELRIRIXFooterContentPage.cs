/*
 * Lays out a page as a vertical stack: the submenu toolbar on top, the content frame inside a
 * ScrollView, and a footer at the bottom. The constructor creates the frame and toolbar, and
 * subclasses fill those same objects, which RenderPage places into Content.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using Xamarin.Forms;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Acr.UserDialogs;
using DorveRio.Ui.Extensions;

namespace DorveRio.Ui.Extensions
{
	public class TELRIRIXFooterContentPage : TELRIRIXContentPage
	{
		protected TELRIRIXFrame m_ContentFrame;
		protected ToolbarItem m_DeleteToolBarItem;
		protected SubMenuToolBar m_SubMenu;
		/// <summary>
		/// Read only while the layout is built, so it must be set before RenderPage or
		/// TimeRenderPage to choose the footer from PageFooter.GetPageFooter.
		/// </summary>
		protected bool m_IsCIncident;

		public TELRIRIXFooterContentPage()
		{
			m_DeleteToolBarItem = new ToolbarItem(TranslationManager.GetTranslation(TranslationType.CMN_DELETE), "control_deletebasket.png", () => { }, ToolbarItemOrder.Primary, 0);
			m_ContentFrame = new TELRIRIXFrame() { VerticalOptions = LayoutOptions.StartAndExpand };
			m_SubMenu = new SubMenuToolBar();
		}
		public override void DisposePage()
		{
		}

		public override void RenderPage()
		{

			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Children = { m_SubMenu, new ScrollView() { Content = m_ContentFrame },PageFooter.GetPageFooter(m_IsCIncident) }
			};
			Content = layout;
		}

		public override void RenderToolbar()
		{
		}

		/// <summary>
		/// Builds the same three-part layout as RenderPage, for subclasses to call directly.
		/// </summary>
		protected  void TimeRenderPage()
		{
	

			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Children = { m_SubMenu, new ScrollView() { Content = m_ContentFrame },PageFooter.GetPageFooter(m_IsCIncident) }
			};
			Content = layout;
		}

	}
}

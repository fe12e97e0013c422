using System.Threading.Tasks;

using Xamarin.Forms;

using DorveRio.Common;
using DorveRio.BaseObjects.Translation;
using DorveRio.Ui.Component;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;

namespace DorveRio.Ui.Dialog
{
	#region ActivityIndicatorDialog
	/// <summary>
	/// Black 200 by 200 overlay with a spinner and a status text; an empty text shows the
	/// translated loading message.
	/// </summary>
	public class ActivityIndicatorDialog : PopupPage
	{
		// D a t e n f e l d e r
		readonly ActivityIndicator m_Indicator;
		readonly TELRIRIXLabel m_InfoText;

		/// <summary>
		/// Contructor for generic ActivityIndicatorDialog
		/// </summary>
		/// <param name="activityText">Header text top of the dialog. Default = Loading</param>
		public ActivityIndicatorDialog(string activityText = "")
		{
			this.m_Indicator = new ActivityIndicator
			{				
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Color = Color.White,
				IsVisible = true,
				IsRunning = true,
				WidthRequest = 60,
				HeightRequest = 60
			};

			// The indicator binds to this popup.
			this.m_Indicator.BindingContext = this;
			this.m_InfoText = new TELRIRIXLabel(activityText, true, false)
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.White
			};

			if (string.IsNullOrEmpty(activityText))
			{
				this.m_InfoText.Text = TranslationManager.GetTranslation(TranslationType.Loading);
			}

			var stackDialog = new StackLayout
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				BackgroundColor = Color.Black,
				Spacing = 10,
				Children = { m_Indicator, m_InfoText }
			};

			this.Content = new ContentView
			{
				Content = stackDialog,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 200,
				WidthRequest = 200,
			};
		}

		/// <summary>
		/// Hides the indicator
		/// </summary>
		public async void HideIndicator()
		{
			// Stops and hides the spinner before popping; the pop removes every open popup, not
			// just this one.
			this.m_Indicator.IsRunning = false;
			this.m_Indicator.IsVisible = false;
			this.IsVisible = false;

			await this.Navigation.PopAllPopupAsync(true);
		}

		/// <summary>
		/// Shows the indicator
		/// </summary>
		public void ShowIndicator()
		{
			this.m_Indicator.IsRunning = true;
			this.m_Indicator.IsVisible = true;
			this.IsVisible = true;
		}

		/// <summary>
		/// Jump to Infotext = Action
		/// </summary>
		/// <param name="text">Text.</param>
		public void NextStep(string text = "")
		{
			// An empty text leaves the current message unchanged.
			if (!string.IsNullOrEmpty(text))
				this.m_InfoText.Text = text;
		}
	}

	/// <summary>
	/// Show indicator in the middle of the screen for longer process
	/// </summary>
	public static class ShowIndicatorDialog
	{
		// D a t e n f e l d e r
		static ActivityIndicatorDialog m_Dialog;

		/// <summary>
		/// Shows the Indicator dialog
		/// </summary>
		/// <returns>The indicator.</returns>
		/// <param name="navigation">Navigation.</param>
		public static async Task ShowIndicator(INavigation navigation, string activityText = "")
		{
			// One dialog is reused for all calls; the text passed here applies only when it is
			// first created, and later calls keep the last message.
			if (m_Dialog == null)
			{
				m_Dialog = new ActivityIndicatorDialog(activityText);
			}

			m_Dialog.ShowIndicator();
			// The push is animated only on iOS.
			await navigation.PushPopupAsync(m_Dialog, CommonSettings.IsIOS);
			// The short delay lets the overlay draw before the caller starts its long-running
			// work.
			await Task.Delay(200);
		}

		/// <summary>
		/// Sets the info text of the indicator
		/// </summary>
		public static void IndicatorNextStep(string text = "")
		{
			// This may create the dialog without showing it, so a later ShowIndicator reuses that
			// instance.
			if (m_Dialog == null)
				m_Dialog = new ActivityIndicatorDialog(text);

			m_Dialog.NextStep(text);
		}

		/// <summary>
		/// Hides the indicator
		/// </summary>
		public static void HideIndicator()
		{
			// The dialog is kept after hiding, ready for the next show.
			if (m_Dialog != null)
				m_Dialog.HideIndicator();
		}

		/// <summary>
		/// Toast this instance.
		/// </summary>
		public static void Toast()
		{
			// Shows a fixed text for 3000 ms through Acr.UserDialogs.
			var toastConfig = new ToastConfig("Toast");
			toastConfig.SetDuration(3000);
			Acr.UserDialogs.UserDialogs.Instance.Toast(toastConfig);
		}
	}
	#endregion
}

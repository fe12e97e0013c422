using System;

using Xamarin.Forms;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;

namespace DorveRio.Ui.Extensions
{
	/// <summary>
	/// Base popup that scales in from the bottom and out toward the center; background taps are
	/// ignored until a padding is set.
	/// </summary>
	public class TELRIRIXPopupPage : PopupPage
	{
		// D a t e n f e l d e r
		ScaleAnimation m_Animation;

		/// <summary>
		/// Initializes a new instance of the <see cref="DorveRio.Ui.Extensions.TELRIRIXPopupPage"/> class.
		/// </summary>
		public TELRIRIXPopupPage()
		{
			m_Animation = new ScaleAnimation
			{
				PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom,
				PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
				ScaleIn = 1.0,
				ScaleOut = 0.7,
				DurationIn = 683,
				EasingIn = Easing.SpringIn
			};			

			// Subclasses change the same animation instance through the left or right setters.
			this.Animation = m_Animation;
			CloseWhenBackgroundIsClicked = false;  
			this.HasSystemPadding = true;
			Opacity = 65;         
		}

		/// <summary>
		/// Sets the popup size.
		/// </summary>
		/// <param name="padding">Padding.</param>
		public void SetPopUpPadding(int padding = 0)
		{
			this.Padding = (double)padding;
			// Setting a padding also turns on closing when the background is tapped.
			CloseWhenBackgroundIsClicked = true; 
		}

		/// <summary>
		/// Sets an animation from left/right to center
		/// </summary>
		protected void SetLeftAnimation()
		{
			// Sliding in and out on the same side reverses the entry on close.
			m_Animation.PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left;
			m_Animation.PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left;

			this.Animation = m_Animation;
		}

		/// <summary>
		/// Sets an animation from left/right to center
		/// </summary>
		protected void SetRightAnimation()
		{
			m_Animation.PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right;
			m_Animation.PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right;
			this.Animation = m_Animation;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}

		/// <summary>
		/// Empty by default; subclasses supply their own hide behaviour.
		/// </summary>
		public virtual void Hide() { }

		/// <summary>
		/// Push new popup page
		/// </summary>
		public async void PushPopupDialog()
		{
			//call must be the awaited
			await this.Navigation.PushPopupAsync(this);
		}
	}
}

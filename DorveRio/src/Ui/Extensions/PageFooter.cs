using System;

using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Dialog;

using Xamarin.Forms;

using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Extensions
{
	/// <summary>
	/// Return Footer Views for each type of Page
	/// </summary>
	public static class PageFooter
	{
		/// <summary>
		/// Return footer page with "Time Tracking" for C.Indecent entries
		/// </summary>
		/// <returns>The FooterFrame</returns>
		public static TELRIRIXFrame GetPageFooter(bool isCIncident)
		{
			// A new footer frame is created on each call, so every page keeps its own footer.
			var footerFrame = new TELRIRIXFrame
			{
				Padding = 0,
				VerticalOptions = LayoutOptions.EndAndExpand
			};

			// Each footer gets its own home-page row, since a view can have only one parent.
			var homePageFrame = CreateHomePageFrame();

			var contentStack = new StackLayout
			{
				Padding = 0,
				Spacing = 0,
				VerticalOptions = LayoutOptions.EndAndExpand,
				IsVisible = true,
				Children =
				{
					new BoxView
					{
						IsVisible = true,
						Color = Stylesheet.HeaderLineColor,
						WidthRequest = 100,
						HeightRequest = 2
					}
				}
			};

			// With time tracking allowed, a C incident page gets only the time bar; other pages
			// get the time bar only while it is showing and running, then the close-all row.
			if (PermissionManager.HasPermission(Calnotor.ERP.Shared.DeviceUserPermissions.TimeTracking))
			{
				// Without the permission, a C incident page gets only the separator line.
				if (isCIncident == true)
				{
					contentStack.Children.Add(CommonSettings.AutoTimeFrame);
				}
				else
				{
					if (CommonSettings.AutoTimeFrame.IsShowing
					    && CommonSettings.AutoTimeFrame.TimeTrackingObj?.IsRunning == true)
					    contentStack.Children.Add(CommonSettings.AutoTimeFrame);

                    contentStack.Children.Add(homePageFrame);
				}
			}
			else if (isCIncident != true)
			{
				contentStack.Children.Add(homePageFrame);
			}

			// The new stack becomes the content of this call's footer frame.
			footerFrame.Content = contentStack;

			return footerFrame;
		}

		/// <summary>
		/// Gets the page footer.
		/// </summary>
		/// <returns>The page footer.</returns>
		/// <param name="withAutoTime">If set to <c>true</c> with auto time.</param>
		/// <param name="withCloseAllFooterFrame">If set to <c>true</c> with close all footer frame.</param>
		public static TELRIRIXFrame GetPageFooter(bool withAutoTime, bool withCloseAllFooterFrame)
		{
			// Like the other overload, this builds a new outer frame and home-page row on each call.
			var contentStack = new StackLayout
			{
				Padding = 0,
				Spacing = 0,
				VerticalOptions = LayoutOptions.EndAndExpand,
				IsVisible = true,
				Children =
				{
					new BoxView
					{
						IsVisible = true,
						Color = Stylesheet.HeaderLineColor,
						WidthRequest = 100,
						HeightRequest = 2
					}
				}
			};

			var homePageFooter = GetHomePageFooter();

			// With both flags false an invisible empty frame is returned, so callers never receive
			// null.
			if (!withAutoTime && !withCloseAllFooterFrame)
			{
				return new TELRIRIXFrame() { IsVisible = false };
			}
			// This uses the non-short-circuit operator, which gives the same result here since
			// both operands are plain bools.
			if (!withAutoTime & withCloseAllFooterFrame)
			{
				contentStack.Children.Add(homePageFooter);
			}
			else if (withAutoTime && !withCloseAllFooterFrame)
			{
				contentStack.Children.Add(CommonSettings.AutoTimeFrame);
			}
			else if (withAutoTime && withCloseAllFooterFrame)
			{
				contentStack.Children.Add(CommonSettings.AutoTimeFrame);
				contentStack.Children.Add(homePageFooter);
			}

			return new TELRIRIXFrame
			{
				Padding = 0,
				VerticalOptions = LayoutOptions.EndAndExpand,
				Content = contentStack
			};
		}

		/// <summary>
		/// Gets the home page footer.
		/// </summary>
		/// <returns>The home page footer.</returns>
		public static TELRIRIXFrame GetHomePageFooter()
		{
			// A new row on each call, since a view can have only one parent and these pages stack.
			return CreateHomePageFrame();
		}

		/// <summary>
		/// Builds a new home-page row.
		/// </summary>
		static TELRIRIXFrame CreateHomePageFrame()
		{
				var contentStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,

					Padding = new Thickness(10, 10),
					Spacing = 5,

					Children =
					{
                        new Image
                        {
                            Source = "control_home_page.png",
                            HeightRequest = Fontsheet.DefaultImgHeight,
                            WidthRequest = Fontsheet.DefaultImgWidth,
                            HorizontalOptions = LayoutOptions.Start
                        },
                        new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.ClearOpenPages),true)
						{
							TextColor = Color.White,
							VerticalOptions = LayoutOptions.CenterAndExpand
						}					
					}
				};

				// The tap sits on the whole row, so both the icon and the label react.
				contentStack.GestureRecognizers.Add(new TapGestureRecognizer
				{
					Command = new Command(() => 
				{
					HomeButtonClicked(null, null);
				})
				});

				return new TELRIRIXFrame
				{
					Padding = 0,
					VerticalOptions = LayoutOptions.EndAndExpand,
					BackgroundColor = Stylesheet.HeaderBackColor,
					Content = contentStack,
					CornerRadius = 0,
				};
		}
		/// <summary>
		/// Closes every open detail page through the shared master-detail page.
		/// </summary>
		static void HomeButtonClicked(object sender, EventArgs e)
		{
			CommonSettings.MasterDetailPage.HideAllDetailPages();
		}
	}
}

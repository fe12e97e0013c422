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
		// Datenfelder
		static TELRIRIXFrame m_FooterFrame;
		/// <summary>
		/// Both frames are cached for the process lifetime, so every page shares the same footer
		/// frame and the same home-page row.
		/// </summary>
		static TELRIRIXFrame m_HomePageFrame;

		/// <summary>
		/// Return footer page with "Time Tracking" for C.Indecent entries
		/// </summary>
		/// <returns>The FooterFrame</returns>
		public static TELRIRIXFrame GetPageFooter(bool isCIncident)
		{
			// The footer frame is created once; each call swaps only its content, so a page that
			// still shows the previous footer loses it.
			if (m_FooterFrame == null)
			{
				m_FooterFrame = new TELRIRIXFrame
				{
					Padding = 0,
					VerticalOptions = LayoutOptions.EndAndExpand
				};
			}

			// Ensures the cached home-page row exists before it is added below.
			if (m_HomePageFrame == null)
				GetHomePageFooter();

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
					    && CommonSettings.AutoTimeFrame.TimeTrackingObj.IsRunning == true)
					    contentStack.Children.Add(CommonSettings.AutoTimeFrame);

                    contentStack.Children.Add(m_HomePageFrame);
				}
			}
			else if (isCIncident != true)
			{
				contentStack.Children.Add(m_HomePageFrame);
			}

			// Replacing the content detaches the stack built by the previous call.
			m_FooterFrame.Content = contentStack;

			return m_FooterFrame;
		}

		/// <summary>
		/// Gets the page footer.
		/// </summary>
		/// <returns>The page footer.</returns>
		/// <param name="withAutoTime">If set to <c>true</c> with auto time.</param>
		/// <param name="withCloseAllFooterFrame">If set to <c>true</c> with close all footer frame.</param>
		public static TELRIRIXFrame GetPageFooter(bool withAutoTime, bool withCloseAllFooterFrame)
		{
			// Unlike the other overload, this builds a new outer frame on each call, though the
			// home-page row is still the shared instance.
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
			// Built once and reused; the label text is translated only on first creation.
			if (m_HomePageFrame == null)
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

				m_HomePageFrame = new TELRIRIXFrame
				{
					Padding = 0,
					VerticalOptions = LayoutOptions.EndAndExpand,
					BackgroundColor = Stylesheet.HeaderBackColor,
					Content = contentStack,
					CornerRadius = 0,
				};
			}

			return m_HomePageFrame;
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

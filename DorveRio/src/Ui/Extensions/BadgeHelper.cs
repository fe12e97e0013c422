/*
 * Builds small Xamarin.Forms rows that pair a caption (a label, a checkbox, or an icon plus label)
 * with a green count badge. Every public method creates its badge through GetBadgeObject and then
 * places the parts side by side in a horizontal StackLayout, with the caption first and the badge
 * last. The overloads that take an index call the simpler overloads, then add an optional
 * background and store the index as BindingContext. The tap-enabled variants close over the
 * caller's Action and pass the caption text back to it, so one handler can serve many rows.
 */
using Plugin.Badge.Abstractions;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using System;
using Xamarin.Forms;

namespace DorveRio.Ui.Extensions
{
	public static class BadgeHelper
	{
		/// <summary>
		/// Passes the text both to the constructor and to Text, and turns the named size into a
		/// point size through Device.GetNamedSize for the Label type.
		/// </summary>
		private static TELRIRIXLabel GetLabelObject(string menuText, Color textColor, NamedSize fontSize = NamedSize.Small)
		{
			return new TELRIRIXLabel(menuText)
			{
				TextColor = textColor,
				FontSize = Device.GetNamedSize(fontSize, typeof(Label)),
				VerticalOptions = LayoutOptions.Center,
				Text = menuText
			};
		}
		/// <summary>
		/// White text on green with no shadow; callers pass isVisible false to keep the badge in
		/// the row but hidden when the count is zero.
		/// </summary>
		private static Plugin.Badge.Abstractions.Badge GetBadgeObject(string itemstringCount, bool isVisible = true)
		{
			return new Plugin.Badge.Abstractions.Badge()
			{
				BadgeText = itemstringCount,
				BadgeTextColor = Color.White,
				BackgroundColor = Color.Green,
				IsVisible = isVisible,
				HasShadow = false,
			};
		}

		/// <summary>
		/// The badge is always visible here, so a count of 0 shows a badge reading "0";
		/// SubMenuToolBar calls this only when the count is above zero.
		/// </summary>
		public static StackLayout GetLabelBadgeLayout(string menuText, int itemCount, Color textColor)
		{
			var label = GetLabelObject(menuText, textColor, NamedSize.Small);
			var badge = GetBadgeObject(itemCount.ToString());

			// In AbsoluteLayout terms a width and height of -1 mean auto-size, and with
			// proportional X a value of x = 1 is the right edge; the StackLayout orders the
			// children as label, then badge.
			AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, 0, -1, -1));
			AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.All);

			AbsoluteLayout.SetLayoutBounds(badge, new Rectangle(1, 0, -1, -1));
			AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.XProportional);

			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = { label, badge }
			};

			return layout;
		}
		/// <summary>
		/// Takes the badge text as given, with no count check, so the badge is shown whatever
		/// string is passed.
		/// </summary>
		public static StackLayout GetLabelBadgeLayout(string menuText, string itemstringCount, Color textColor)
		{
			var label = GetLabelObject(menuText, textColor, NamedSize.Small);
			var badge = GetBadgeObject(itemstringCount);

			AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, 0, -1, -1));
			AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.All);

			AbsoluteLayout.SetLayoutBounds(badge, new Rectangle(1, 0, -1, -1));
			AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.XProportional);

			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = { label, badge }
			};
			return layout;
		}
		/// <summary>
		/// The badge is always created, so the row always has two children, but it is visible only
		/// when itemCount &gt; 0; textColor may be null and goes straight to the checkbox.
		/// </summary>
		public static StackLayout GetCheckBoxLayoutBadge(string text, int itemCount, Action<string> onLayoutTapped, Color? textColor)
		{
			var checkBox = new TELRIRIXCheckBox(text, false, true, textColor);
			var badge = GetBadgeObject(itemCount.ToString(), itemCount > 0);
			if (itemCount > 0)
			{
				AbsoluteLayout.SetLayoutBounds(checkBox, new Rectangle(0, 0, -1, -1));
				AbsoluteLayout.SetLayoutFlags(checkBox, AbsoluteLayoutFlags.All);

				AbsoluteLayout.SetLayoutBounds(badge, new Rectangle(1, 0, -1, -1));
				AbsoluteLayout.SetLayoutFlags(badge, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.XProportional);
			}
			var layout = new StackLayout()
			{
				Padding = 0,
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = { checkBox, badge }
			};

			// The recognizer sits on the checkbox, not the row, so tapping the badge does not fire
			// it; the callback gets the row text to tell rows apart.
			checkBox.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() => onLayoutTapped.Invoke(text))
			});

			return layout;
		}
		/// <summary>
		/// textColor must have a value, since .Value on a null Color? throws
		/// InvalidOperationException. For example, itemCount 3 shows a visible badge "3"; 0 hides
		/// the badge and greys the label to #999999; -1 hides the badge and keeps the given colour.
		/// </summary>
		public static StackLayout GetImageLayoutBadge(string text, int itemCount, Action<string> onLayoutTapped, Color? textColor)
		{
			var label = GetLabelObject(text, textColor.Value, NamedSize.Medium);
			var badge = GetBadgeObject(itemCount.ToString(), itemCount > 0);

			if (itemCount > 0)
			{
				AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, 0, -1, -1));
				AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.All);

				AbsoluteLayout.SetLayoutBounds(badge, new Rectangle(1, 0, -1, -1));
				AbsoluteLayout.SetLayoutFlags(badge, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.XProportional);
			}
			else if (itemCount == 0)
			{
				label.TextColor = Color.FromHex("#999999");
			}

			var layout = new StackLayout()
			{
				Padding = 10,
				Spacing = 10,
				Orientation = StackOrientation.Horizontal,
				Children = { GetImageFromText(text), label, badge }
			};

			// Here the recognizer covers the whole row, so taps on the icon, label or badge all
			// call onLayoutTapped with the caption.
			layout.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = new Command(() => onLayoutTapped.Invoke(text))
			});

			return layout;
		}
		/// <summary>
		/// Wraps the int overload with a #404040 text colour, applies layoutBgColor only when it is
		/// given, and stores index as BindingContext so handlers can tell which row was built.
		/// </summary>
		public static StackLayout GetLabelBadgeLayout(string text, int index, int itemCount, Color textColor, Color? layoutBgColor)
		{
			var layout = GetLabelBadgeLayout(text, itemCount, Color.FromHex("#404040"));
			if (layoutBgColor.HasValue)
			{
				layout.BackgroundColor = layoutBgColor.Value;
			}

			layout.BindingContext = index;

			return layout;
		}

		public static StackLayout GetCheckBoxLayoutBadge(string text, int index, int itemCount, Action<string> onLayoutTapped, Color textColor, Color? layoutBgColor)
		{
			var layout = GetCheckBoxLayoutBadge(text, itemCount, onLayoutTapped, Color.FromHex("#404040"));
			if (layoutBgColor.HasValue)
			{
				layout.BackgroundColor = layoutBgColor.Value;
			}

			layout.BindingContext = index;

			return layout;
		}

		/// <summary>
		/// Matches the caption exactly and case-sensitively, and gives each icon the shared
		/// Fontsheet default size. Any text that is not listed falls back to control_article.png,
		/// the same icon used for Artikelstammdaten.
		/// </summary>
		private static Image GetImageFromText(string txt)
		{
			switch (txt)
			{
				case "Artikelstammdaten":
					var imgArticle = new Image()
					{
						Source = ImageSource.FromFile("control_article.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgArticle;
				case "Lagerartikel":
					var imgControl = new Image()
					{
						Source = ImageSource.FromFile("control_baggage_cart.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgControl;
				case "Indiv. Artikelposition":
					var imgControl_freearticle = new Image()
					{
						Source = ImageSource.FromFile("control_freearticle.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgControl_freearticle;
				case "Gebuchte Artikel":
					var imgArticleTotal = new Image()
					{
						Source = ImageSource.FromFile("control_article_account_transfer.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgArticleTotal;
				case "LV-Artikel":
					var imgArticleLV = new Image()
					{
						Source = ImageSource.FromFile("control_boq_pos_article.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgArticleLV;
				case "Mobil Lagerantnahme":
					var imgMobileControl = new Image()
					{
						Source = ImageSource.FromFile("control_baggage_cart_arrow.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgMobileControl;
				case "Artikel scannen":
					var imgScanArticleControl = new Image()
					{
						Source = ImageSource.FromFile("menu_barcode.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return imgScanArticleControl;
				default:
					var emptyImg = new Image()
					{
						Source = ImageSource.FromFile("control_article.png"),
						HeightRequest = DorveRio.Common.Fontsheet.DefaultImgHeight,
						WidthRequest = DorveRio.Common.Fontsheet.DefaultImgWidth,
						HorizontalOptions = LayoutOptions.Start
					};
					return emptyImg;
			}
		}
	}
}

/*
 * A data table grid with one header row and appended body rows, plus a small column descriptor.
 * Each header call puts a centered label in row 0 and appends a column definition. AddRow appends
 * a row definition, and the row value methods always fill the last row definition, so rows are
 * built one at a time: AddRow first, then its cells. Header and body labels share font size and
 * height and differ only in background color.
 */
using System.Collections.Generic;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
	/// <summary>
	/// Xamarin Common Grid class
	/// </summary>
    public class TELRIRIXGrid : Grid
    {
		private Color m_HeaderBackgroundColor = Color.FromHex("#f2f2f2"); 
		private Color m_RowBackgroundColor = Color.FromHex("#ffffff");

		private Style m_HeaderDisplayStyle, m_RowDisplayStyle;

		/// <summary>
		/// Initializes a new instance of the <see cref="TELRIRIXGrid"/> class.
		/// 
		/// </summary>
		/// <param name="headerBgColor">Header background color.</param>
		public TELRIRIXGrid(Color? headerBgColor = null, Color? rowBgColor = null)
        {
			// The color overrides must happen before the styles below are created, because each
			// style setter takes the color value as it stands at that moment.
			if(headerBgColor != null)
				m_HeaderBackgroundColor = headerBgColor.Value;
			
			if (rowBgColor != null)
				m_RowBackgroundColor = rowBgColor.Value;
            
			Padding = 0;
			VerticalOptions = LayoutOptions.FillAndExpand;

			m_HeaderDisplayStyle = new Style(typeof(TELRIRIXLabel))
			{
				Setters = {
					new Setter { Property = BackgroundColorProperty, Value = m_HeaderBackgroundColor },
					new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label))},
					new Setter { Property = HeightRequestProperty, Value = Fontsheet.DefaultComponentHeight }
				}
			};

			m_RowDisplayStyle = new Style(typeof(TELRIRIXLabel))
			{
				Setters = {
					new Setter { Property = BackgroundColorProperty, Value = m_RowBackgroundColor },
					new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label))},
					new Setter { Property = HeightRequestProperty, Value = Fontsheet.DefaultComponentHeight }
				}
			};
        }

		/// <summary>
		/// Adds the header col value.
		/// </summary>
		/// <param name="col">Col.</param>
		/// <param name="value">Value.</param>
		/// <param name="width">Width.</param>
		public void AddHeaderColValue(int col, string value, double width, GridUnitType type=GridUnitType.Absolute)
		{
			var labelHeaderText = new TELRIRIXLabel(value, true, false)
			{
				Style = m_HeaderDisplayStyle,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			// The column definition is appended rather than set at col, so headers must be added
			// in column order starting from 0. For example, adding col 1 before col 0 gives column
			// 0 the width meant for col 1.
			ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, type) });
			 
			Children.Add(labelHeaderText, col, 0);
		}

		/// <summary>
		/// Adds the header col value.
		/// </summary>
		/// <param name="valueList">Value list.</param>
		/// <param name="width">Width.</param>
		public void AddHeaderColValue(List<HeaderColList> valueList, double width, GridUnitType type = GridUnitType.Absolute)
		{
			// Each item supplies its own column, text, width and unit type.
			foreach (var item in valueList)
				AddHeaderColValue(item.Col, item.ColValue, item.ColWidth, item.Type);
		}

		/// <summary>
		/// Add new row
		/// </summary>
		public void AddRow(double height = 60)
		{
			// A FontSize setting of 0 shrinks the row by 10 units, so the default 60 becomes 50;
			// the resulting length is absolute.
			if (DeviceConfig.FontSize == 0)
				height -= 10;

			RowDefinitions.Add(new RowDefinition
			{
				Height = new GridLength(height)
			});
		}

		/// <summary>
		/// Adds the row col value.
		/// </summary>
		/// <returns>The row col value.</returns>
		/// <param name="col">Col.</param>
		/// <param name="value">Value.</param>
		/// <param name="imgName">Image name.</param>
		public Label AddRowColValue(int col, string value, string imgName = "", TextAlignment alignment = TextAlignment.Center)
		{
			// Cells go into the most recent row: after three AddRow calls the count is 3 and the
			// row index is 2.
			var listCount = RowDefinitions.Count - 1;

			TELRIRIXLabel labelBodyText = new TELRIRIXLabel(value, false, false) 
			{ 
				Style = m_RowDisplayStyle, 
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = alignment,
			};

			// With an image name, the label sits beside the icon in a horizontal stack that has
			// the row background. The label is still returned, so callers can change its text
			// either way.
			if (string.IsNullOrEmpty(imgName))
			{
				Children.Add(labelBodyText, col, listCount);
			}
			else
			{
				var imgIcon = new Image { Source = ImageSource.FromFile(imgName) };
				imgIcon.HeightRequest = Fontsheet.DefaultImgHeight;
				imgIcon.WidthRequest = Fontsheet.DefaultImgWidth;
				imgIcon.HorizontalOptions = LayoutOptions.Start;
				imgIcon.BackgroundColor = m_RowBackgroundColor;
				Children.Add(new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					BackgroundColor = m_RowBackgroundColor,
					Spacing = 10,
					Children =
					{ 
						imgIcon,
						labelBodyText
					}
				}, col, listCount);
			}

			return labelBodyText;
		}

		public Image AddImageRowColValue(int col, string imgName = "control_edit_color.png")
        {
			var listCount = RowDefinitions.Count - 1;

			var imgIcon = new Image { Source = ImageSource.FromFile(imgName) };
			imgIcon.HeightRequest = Fontsheet.DefaultImgHeight;
			// This icon is two units wider than the default and pushed to the end of its column,
			// unlike the left-aligned icon placed beside row text.
			imgIcon.WidthRequest = Fontsheet.DefaultImgWidth + 2;
			imgIcon.HorizontalOptions = LayoutOptions.EndAndExpand;
			imgIcon.BackgroundColor = m_RowBackgroundColor;
			Children.Add(imgIcon, col, listCount);

            return imgIcon;
        }

		/// <summary>
		/// Places a caller-built image in the last row as it is, without applying size or color
		/// settings.
		/// </summary>
		public Image AddImageRowColValue(int col, Image imgObj)
		{
			var listCount = RowDefinitions.Count - 1;
            
			Children.Add(imgObj, col, listCount);

			return imgObj;
		}
    }

	/// <summary>
	/// Describes one header column for the list overload of AddHeaderColValue.
	/// </summary>
	public class HeaderColList
    {
		public int Col { get; set; }
		public string ColValue { get; set; }
		public double ColWidth { get; set; }
		public GridUnitType Type { get; set; }

		public HeaderColList() {}
    }
}

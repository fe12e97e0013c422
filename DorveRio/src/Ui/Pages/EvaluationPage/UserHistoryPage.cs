/*
 * Shows one user's history for a given date as a table under a frame that repeats the filter date
 * and user name. The constructor sets up the grid's four columns and header row height and the
 * shared cell style, then renders once. Rows come from the history repository and are appended one
 * per entry. The grid's dark background shows through its 1-unit row and column spacing, drawing
 * lines between the light cells.
 */
using System;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace DorveRio.Ui.Pages.EvaluationPage
{
    public class UserHistoryPage : TELRIRIXContentPage
    {
        #region fields

        private Grid m_GridView;
        private Style m_DisplayStyle;
        private DateTimeOffset m_Date;
        /// <summary>
        /// Used both as the query filter and for the user name shown in the filter frame.
        /// </summary>
        private Do.user m_UserObj;

        #endregion

        /// <summary>
        /// Despite its name, userId receives a user object, which is stored whole.
        /// </summary>
        public UserHistoryPage(DateTimeOffset date, Do.user userId)
        {
            m_Date = date;
            m_UserObj = userId;

            m_GridView = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#404040"),
                ColumnSpacing = 1d,
                RowSpacing = 1d
            };
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The description column is three times as wide as each of the others. With 600 units
            // to share, the split is 100, 100, 100 and 300, minus the spacing.
            m_GridView.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            // Row 0 holds the header labels added in RenderPage. Data rows are added after it.
            m_GridView.RowDefinitions.Add(new RowDefinition { Height = new GridLength(34) });

            // Shared by the header and data cells: a light background that contrasts with the
            // grid's dark lines.
            m_DisplayStyle = new Style(typeof(TELRIRIXLabel))
            {
                Setters =
                {
                    new Setter {Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#eeeeee")},
                    new Setter {Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label))},
                    new Setter {Property = VisualElement.HeightRequestProperty, Value = Fontsheet.DefaultComponentHeight}
                }
            };

            this.RenderTitle(TranslationManager.GetTranslation(TranslationType.UserHistoryTitle));
            this.RenderToolbar();
            this.RenderPage();
        }

        /// <summary>
        /// After this runs, the grid, style and user are null. RenderPage or AddGridRow called
        /// afterwards would throw NullReferenceException.
        /// </summary>
        public override void DisposePage()
        {
            m_GridView = null;
            m_DisplayStyle = null;
            m_UserObj = null;
        }

        /// <summary>
        /// Appends to the grid instead of clearing it, so a second call would stack another header
        /// and duplicate every row.
        /// </summary>
        public override void RenderPage()
        {
            m_GridView.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.UserHistoryActionTimeStampHeader), true) { Style = m_DisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center }, 0, 0);
            m_GridView.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.UserHistoryUserNameHeader), true) { Style = m_DisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center }, 1, 0);
            m_GridView.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.UserHistoryeHeader), true) { Style = m_DisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center }, 2, 0);
            m_GridView.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.UserHistoryDescriptionHeader), true) { Style = m_DisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center }, 3, 0);

            var userHistory = UserHistoryRepository.AllUserHistory(m_Date, m_UserObj);
            foreach (var userHistoryObj in userHistory)
                this.AddGridRow(userHistoryObj);

            var filterFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.UserHistoryFilterHeader), string.Empty, "");
            filterFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.UserHistoryFilterDate), m_Date.ToDateFormat(), false, true);
            // Reads username straight from the stored user, so a null user object would throw
            // here.
            filterFrame.AddLabelLine(TranslationManager.GetTranslation(TranslationType.UserHistoryFilterUserName), m_UserObj.username, false, true);

            // The scroll view lets a long history scroll, since the grid grows by one row per
            // entry.
            var scrollView = new ScrollView();
            scrollView.Content = new StackLayout
            {
                Spacing = 0d,
                Padding = 0d,
                Children = { filterFrame, new TELRIRIXLabel("", false), m_GridView }
            };

            this.Content = scrollView;
        }

        public override void RenderToolbar()
        {
        }

        /// <summary>
        /// Adds one table row for a history entry, with time, user name, action and description.
        /// </summary>
        private void AddGridRow(Do.user_history obj)
        {
            // This placeholder is shown when the entry has no current user.
            var userName = "<unknown>";
            if (obj.current_user != null)
            {
                userName = obj.current_user.username;
            }

            var column0 = new TELRIRIXLabel(obj.current_datetime.ToDateFormat())
            {
                Style = m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var column1 = new TELRIRIXLabel(userName)
            {
                Style = m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var column2 = new TELRIRIXLabel(obj.action)
            {
                Style = m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var column3 = new TELRIRIXLabel(obj.description)
            {
                Style = m_DisplayStyle,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Data rows are 15 units shorter than the standard component height. If that height
            // were 50, each row would be 35.
            m_GridView.RowDefinitions.Add(new RowDefinition { Height = new GridLength(Fontsheet.DefaultComponentHeight - 15) });

            // After the row is added, Count - 1 is its index, so the first entry lands in row 1
            // below the header.
            var rowIndex = m_GridView.RowDefinitions.Count - 1;
            m_GridView.Children.Add(column0, 0, rowIndex);
            m_GridView.Children.Add(column1, 1, rowIndex);
            m_GridView.Children.Add(column2, 2, rowIndex);
            m_GridView.Children.Add(column3, 3, rowIndex);
        }
    }
}

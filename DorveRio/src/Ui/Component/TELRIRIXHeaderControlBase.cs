/*
 * Builds and tracks the rows of a collapsible section's body, working on header, body, add-button
 * and count label layouts that its owner creates and passes in. Each of the row methods appends a
 * StackLayout or view to the shared body, bumps ItemCount and places separators around it.
 * AddItem, AddItems and AddViews refresh the "(n)" count label, while AddLine and AddLineWithDel
 * leave it as it is. ItemCount is public and the owning frame also writes it, so it is shared
 * state rather than a private counter.
 */
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
    public class TELRIRIXHeaderControlBase
    {
        private StackLayout m_BodyStackLayout;
        private StackLayout m_HeaderStackLayout;
        private StackLayout m_AddButtonLayout;
        private TELRIRIXLabel m_ItemCountText;
        /// <summary>
        /// Separators and lookups key off this value, and outside writes can make it differ from
        /// the real number of rows.
        /// </summary>
        public int ItemCount = 0;

        #region constructor
        public TELRIRIXHeaderControlBase(StackLayout header, StackLayout body, StackLayout addBtn, TELRIRIXLabel itemCountText)
        {
            m_HeaderStackLayout = header;
            m_BodyStackLayout = body;
            m_AddButtonLayout = addBtn;
            m_ItemCountText = itemCountText;
        }
        #endregion

        #region publics
        /// <summary>
        /// Appends an icon and label to the header's add-button layout, not the body, so ItemCount
        /// is unchanged; each call adds another pair.
        /// </summary>
        public StackLayout AddHeaderImage(string imgName, string text)
        {
            m_AddButtonLayout.Children.Add(
                new Image
                {
                    Source = ImageSource.FromFile(imgName),
                    HeightRequest = Fontsheet.DefaultImgHeight,
                    WidthRequest = Fontsheet.DefaultImgWidth
                });

            m_AddButtonLayout.Children.Add(
                new TELRIRIXLabel()
                {
                    Text = text,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.None,
                    FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
                });

            return m_AddButtonLayout;
        }

        /// <summary>
        /// withDelImg outranks withEditImg and picks the delete icon; with both false no trailing
        /// image is added. An empty imgName returns a bare label layout and ignores both flags.
        /// </summary>
        private StackLayout GetImageLabelLayout(string imgName, string text, bool withEditImg = true, bool withDelImg = false)
        {
            if (string.IsNullOrEmpty(imgName))
            {
                return GetHeaderLabelLayout(text);
            }
            StackLayout stackLayout1 = new StackLayout() { Orientation = StackOrientation.Horizontal };
            stackLayout1.Children.Add(
                new Image()
                {
                    Source = ImageSource.FromFile(imgName),
                    HeightRequest = Fontsheet.DefaultImgHeight,
                    WidthRequest = Fontsheet.DefaultImgWidth
                });
            stackLayout1.Children.Add(
                new TELRIRIXLabel()
                {
                    Text = text,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.None,
                    FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
                });

            StackLayout stackLayout2 = stackLayout1;

            string imagName = "control_edit_color.png";
            if (withDelImg)
            {
                imagName = "control_delete_red.png";
            }
            else if (!withEditImg)
            {
                imagName = "";
            }

            if (!string.IsNullOrEmpty(imagName))
            {
                stackLayout2.Children.Add(
                    new Image()
                    {
                        Source = ImageSource.FromFile(imagName),
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        HeightRequest = Fontsheet.DefaultImgHeight,
                        WidthRequest = Fontsheet.DefaultImgWidth
                    });
            }
            return stackLayout2;
        }

        private StackLayout GetHeaderLabelLayout(string text)
        {
            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(new TELRIRIXLabel(text));
            return stackLayout;
        }

        /// <summary>
        /// Adds a line only once a row has been counted, so callers that run it before incrementing
        /// get separators between rows, and callers that run it after get one after every row.
        /// </summary>
        private void AddSeparator()
        {
            if (ItemCount > 0)
            {
                m_BodyStackLayout.Children.Add(Ui.Layout.DataLayoutProvider.GetViewLineSeperator());
            }
        }

        /// <summary>
        /// Hides the body layout itself, so rows added later stay hidden until IsVisible is set
        /// again.
        /// </summary>
        public void ClearContent()
        {
            ItemCount = 0;

            m_BodyStackLayout.IsVisible = false;
            m_BodyStackLayout.Children.Clear();
            m_ItemCountText.Text = "(0)";
        }

        /// <summary>
        /// The separator comes before counting, so three calls give line, separator, line,
        /// separator, line. The count label is left unchanged.
        /// </summary>
        public StackLayout AddLine(string imgName, string labelText, bool withEditImg = true)
        {
            StackLayout returnStackLayout = GetImageLabelLayout(imgName, labelText, withEditImg, false);

            AddSeparator();
            m_BodyStackLayout.Children.Add(returnStackLayout);

            ItemCount++;

            return returnStackLayout;
        }

        /// <summary>
        /// Never shows the edit icon; withDeleteBtn false gives a row with no trailing image.
        /// </summary>
        public StackLayout AddLineWithDel(string imgName, string labelText, bool withDeleteBtn = true)
        {
            StackLayout returnStackLayout = GetImageLabelLayout(imgName, labelText, false, withDeleteBtn);

            AddSeparator();
            m_BodyStackLayout.Children.Add(returnStackLayout);

            ItemCount++;

            return returnStackLayout;
        }

        private void SetCountValue(TELRIRIXLabel counterLabel, int count)
        {
            counterLabel.Text = $"({count})";
        }

        /// <summary>
        /// Counts first and adds the separator after the row, so two calls give item, separator,
        /// item, separator. imgName is used only when withEditButton is true.
        /// </summary>
        public StackLayout AddItem(string labelText, string imgName, bool withEditButton = true)
        {
            var stackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };
            stackLayout.Children.Add(new TELRIRIXLabel(labelText));

            if (withEditButton)
            {
                stackLayout.Children.Add(
                    new Image()
                    {
                        Source = ImageSource.FromFile(imgName),
                        HeightRequest = Fontsheet.DefaultImgHeight,
                        WidthRequest = Fontsheet.DefaultImgWidth,
                        HorizontalOptions = LayoutOptions.EndAndExpand
                    });
            }

            ItemCount++;
            m_ItemCountText.Text = $"({ItemCount})";

            m_BodyStackLayout.Children.Add(stackLayout);
            AddSeparator();
            return stackLayout;
        }

        /// <summary>
        /// Same count-then-separator order as AddItem; the label is refreshed once after the loop,
        /// and an empty args only rewrites it.
        /// </summary>
        public void AddItems(bool withEditButton, params StackLayout[] args)
        {
            foreach (StackLayout stackLayout in args)
            {
                if (withEditButton)
                {
                    stackLayout.Children.Add(
                        new Image()
                        {
                            Source = ImageSource.FromFile("control_edit_color.png"),
                            HeightRequest = Fontsheet.DefaultImgHeight,
                            WidthRequest = Fontsheet.DefaultImgWidth,
                            HorizontalOptions = LayoutOptions.EndAndExpand
                        });
                }

                m_BodyStackLayout.Children.Add(stackLayout);
                ItemCount++;
                AddSeparator();
            }

            m_ItemCountText.Text = $"({ItemCount})";
        }

        public void AddViews(params View[] args)
        {
            foreach (View view in args)
            {
                m_BodyStackLayout.Children.Add(view);
                ItemCount++;
                AddSeparator();
            }

            m_ItemCountText.Text = $"({ItemCount})";
        }

        /// <summary>
        /// When the last child is not a StackLayout, as with a trailing separator of some other
        /// view type, it returns the child before it through a hard cast, which throws
        /// InvalidCastException if that child is not a StackLayout either.
        /// </summary>
        public StackLayout GetLastItemLayout()
        {
            if(ItemCount > 0)
            {
                if (m_BodyStackLayout.Children[m_BodyStackLayout.Children.Count - 1] is StackLayout lastItemLayout)
                {
                    return lastItemLayout;
                }
                else if (m_BodyStackLayout.Children.Count > 1)
                {
                    return (StackLayout)m_BodyStackLayout.Children[m_BodyStackLayout.Children.Count - 2]; 
                }
            }
            return null;
        }

        public StackLayout GetItemLayout(int idx)
        {
            // idx is bounded by ItemCount but indexes body children, where separators also take
            // slots, so it is a child position; as yields null for a non-StackLayout child.
            if (ItemCount > 0 && idx >= 0 && idx < ItemCount)
            {
                var view = m_BodyStackLayout.Children[idx];
                if (view != null)
                {
                    return view as StackLayout;
                }
            }
            return null;
        }
        #endregion       
    }
}

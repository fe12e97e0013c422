/*
 * Shows the stored rows of one data class as a read-only table. RenderPage resolves the type from
 * its fully qualified name and creates an instance only to read its public properties. It keeps a
 * subset of those properties as columns, then asks the repository for every stored entry of that
 * type and adds one grid row per entry. If the name does not resolve, or the type has too few
 * properties, the page gets no content. The grid and the style are rebuilt on each render and
 * released in DisposePage.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Pages.TilePage
{
    public class TableContentViewer : TELRIRIXContentPage
    {
        private Grid m_GridView;
        private Style m_DisplayStyle;

        private string m_Classname;
        /// <summary>
        /// Passed to Type.GetType. A name without an assembly part is looked up only in the calling
        /// assembly and the core library. Otherwise GetType returns null and nothing is shown.
        /// </summary>
        private string m_FullQualifiedName;

        public TableContentViewer(string classname, string full_qualified_name)
        {
            m_Classname = classname;
            m_FullQualifiedName = full_qualified_name;
            RenderTitle(classname);
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_GridView = null;
            m_DisplayStyle = null;
        }

        public override void RenderPage()
        {
            Type classType = System.Type.GetType(m_FullQualifiedName);

            if (classType != null)
            {
                // Activator.CreateInstance needs a public parameterless constructor. The instance
                // serves only to read the property list and to supply the type for the repository
                // query.
                var obj = Activator.CreateInstance(classType);

                var l_vNames = obj.GetType().GetProperties().ToList();

                // With fewer than five properties the removals below would run out of items, so
                // such types show no content.
                if(l_vNames.Count > 4)
                {
                    // The first property and the last four are dropped from the columns. For
                    // example, a class with 8 properties shows 3 columns.
                    l_vNames.RemoveAt(0);
                    l_vNames.RemoveAt(l_vNames.Count - 1);
                    l_vNames.RemoveAt(l_vNames.Count - 1);
                    l_vNames.RemoveAt(l_vNames.Count - 1);
                    l_vNames.RemoveAt(l_vNames.Count - 1);

                    m_GridView = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Xamarin.Forms.Color.FromHex("#404040"),
                        ColumnSpacing = 1,
                        RowSpacing = 1,
                    };

                    m_DisplayStyle = new Style(typeof(TELRIRIXLabel))
                    {
                        Setters = {
                            new Setter { Property = Grid.BackgroundColorProperty, Value = Xamarin.Forms.Color.FromHex("#eeeeee") },
                            new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) },
                            new Setter { Property = Label.HeightRequestProperty, Value = Fontsheet.DefaultComponentHeight }

                        }
                    };

                    // Row 0 holds the header, with one column per remaining property. Star sizing
                    // gives every column an equal share of the width.
                    m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(34) });
                    for (int i = 0; i < l_vNames.Count; i++)
                    {
                        m_GridView.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        m_GridView.Children.Add(new TELRIRIXLabel(l_vNames[i].Name, true, false) { Style = m_DisplayStyle, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center }, i, 0);
                    }

                    // Fill the Grid with table entries
                    var l_vData = CommonSettings.DbRepository.All(obj.GetType()).ToList();
                    foreach (var s in l_vData)
                    {
                        m_GridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(26) });
                        // Rows are appended one at a time, so the last index is the new row. The
                        // first entry therefore lands in row 1, under the header.
                        var l_Line = m_GridView.RowDefinitions.Count - 1;

                        for (int col = 0; col < l_vNames.Count; col++)
                        {
                            // Convert.ToString turns a null property value into an empty string,
                            // so such cells stay blank.
                            var value = Convert.ToString(l_vNames[col].GetValue(s));
                            // The default ToString returns the full type name. Properties that
                            // hold objects from this namespace would print that name, so they show
                            // a short placeholder instead.
                            if (value.StartsWith("DorveRio.Do."))
                            {
                                value = "<obj>";
                            }

                            m_GridView.Children.Add(new TELRIRIXLabel()
                            {
                                Text = value,
                                Style = m_DisplayStyle
                            }, col, l_Line);
                        }
                    }


                    // Content is replaced only when a table has been built. Otherwise the page
                    // keeps whatever content it had before.
                    Content = new ScrollView()
                    {
                        Content = new StackLayout()
                        {
                            Padding = 0,
                            Spacing = 0,
                            Children = {
                                m_GridView
                            }
                        }
                    };
                }
            }
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        public override void RenderToolbar()
        {
        }
    }
}

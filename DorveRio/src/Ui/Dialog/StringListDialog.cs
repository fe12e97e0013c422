/*
 * Builds a popup dialog that lists strings, key-value entries, arbitrary views or a ListView, and
 * reports the user's choice through public callbacks. Each constructor fills m_ContentLayout from
 * top to bottom, appends a close button or a button row, wraps the layout in a TELRIRIXTitleFrame
 * and sets the result as the popup's Content. A single choice comes from a tap gesture that
 * invokes SelectedText or SelectedObject and then pops the popup. A multiple choice is collected
 * from checked TELRIRIXCheckBox children into SelectedItems when Save or Delete is pressed, after
 * which SaveClose or DoDelete runs and the popup is popped. Callers assign the callbacks after
 * construction, since each is read only when a tap or click happens.
 */
#region Usings

using DorveRio.Common;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Utilities;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using TranslationManager = DorveRio.BaseObjects.Translation.TranslationManager;
using TranslationType = DorveRio.BaseObjects.Translation.TranslationType;

#endregion

namespace DorveRio.Ui.Dialog
{
    public class StringListDialog : PopupProvider
    {
        #region Fields

        /// <summary>
        /// Vertical stack holding every row of the dialog; the selection scans read its Children by
        /// position, so the order in which the constructors add children matters.
        /// </summary>
        private StackLayout m_ContentLayout;
        private TELRIRIXButton m_SaveButton;
        private TELRIRIXButton m_DeleteButton;
        /// <summary>
        /// When present it is child 0 of m_ContentLayout, ahead of the separator at index 1, which
        /// is why the selection scans begin at index 2.
        /// </summary>
        private readonly TELRIRIXLabel m_InfoText;

        private readonly bool m_WithCheckBox;

        /// <summary>
        /// Texts of the checked boxes, filled when Save or Delete is pressed; read it inside
        /// SaveClose or DoDelete or afterwards. It is created by the checkbox constructors and by
        /// SetSelectedLayoutItems, and stays null when no checkbox mode was used.
        /// </summary>
        public List<string> SelectedItems;
        /// <summary>
        /// Second PopupProvider whose CloseButton and GetPopupBase are used by the constructors
        /// that take a close caption and by the IEnumerable&lt;string&gt; constructor with options;
        /// it stays null in the Dictionary&lt;string,int&gt;, Dictionary&lt;string,bool&gt; and
        /// ListView constructors, which use the inherited members instead.
        /// </summary>
        private PopupProvider m_PopupDialog;
        #endregion

        #region Events

        /// <summary>
        /// Receives the text of a tapped label or badge row, just before the popup is popped.
        /// </summary>
        public Action<string> SelectedText;
        /// <summary>
        /// Receives the value paired with a tapped entry in the Dictionary&lt;string,object&gt;
        /// constructor.
        /// </summary>
        public Action<object> SelectedObject;
        public Action<int> SelectedIndex;
        /// <summary>
        /// Runs after Delete is clicked, once SelectedItems holds the checked texts.
        /// </summary>
        public Action DoDelete;

        #endregion

        #region Constructor

        /// <summary>
        /// Shows caller-supplied views, each optionally followed by a separator, under the
        /// translated Select title. No tap handlers are attached here, so any interaction comes
        /// from the views themselves or from the close button.
        /// </summary>
        public StringListDialog(string closeBtnCaption, bool withSeparator, params View[] args) : base(true)
        {
            m_ContentLayout = new StackLayout { Padding = 15, Spacing = 20 };
            // The leading separator sits above the first item.
            m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            foreach (var item in args)
            {
                m_ContentLayout.Children.Add(item);

                if (withSeparator)
                {
                    m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());
                }
            }

            m_PopupDialog = new PopupProvider();
            // A null or empty caption leaves the close button with the PopupProvider's own text.
            if(!string.IsNullOrEmpty(closeBtnCaption))
            m_PopupDialog.SetCloseButtonText(closeBtnCaption);
            m_ContentLayout.Children.Add(m_PopupDialog.CloseButton);
            var titleFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Select), "", "");
            titleFrame.AddLayout(m_ContentLayout);
            // The whole popup, title included, goes into a ScrollView so a long list of views can
            // scroll.
            base.Content = new ScrollView
            {
                Content = m_PopupDialog.GetPopupBase(titleFrame)
            };
        }
        /// <summary>
        /// Lists plain strings either as tappable labels for one choice or, when withCheckBox is
        /// true, as unchecked checkboxes for several choices; withDelete adds a Delete button. The
        /// Save button is visible only in checkbox mode.
        /// </summary>
        public StringListDialog(IEnumerable<string> textList, bool withDelete = false, bool withCheckBox = false, string title ="") : base(true)
        {
            m_WithCheckBox = withCheckBox;
            m_ContentLayout = new StackLayout {Padding = 15, Spacing = 20};

            m_SaveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Save),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = withCheckBox
            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            m_SaveButton.Clicked += OnSaveButtonClick;

            m_DeleteButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Delete),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = withDelete
            };
            m_DeleteButton.Clicked += OnDeleteClicked;
            m_InfoText = new TELRIRIXLabel("", false)
            {
                IsVisible = false
            };

            // This order, info label at 0 and separator at 1, is what SetSelectedItems depends on
            // when it starts its scan at index 2.
            m_ContentLayout.Children.Add(m_InfoText);
            m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            if (!withCheckBox)
            {
                foreach (var telririxLabel in textList)
                {
                    var label = new TELRIRIXLabel(telririxLabel, false);

                    //on iOS add to layout when object not already there.
                    if (m_ContentLayout.Children.IndexOf(label) < 0)
                    {
                        // label is declared inside the loop, so each command captures its own
                        // label and OnSelectTapped receives the tapped one as sender.
                        label.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = new Command(() => { OnSelectTapped(label, null); })
                        });
                        m_ContentLayout.Children.Add(label);
                    }
                }
            }
            else
            {
                // Checkbox rows are packed tighter, with spacing 5 instead of the 20 set above.
                m_ContentLayout.Padding = 15;
                m_ContentLayout.Spacing = 5;

                SelectedItems = new List<string>();
                // For example, with ["x", "y", "z"] the children become info 0, separator 1, boxes
                // 2 to 4, spacer, button row; checking y and z and pressing Save yields
                // SelectedItems ["y", "z"].
                foreach (var item in textList)
                {
                    // isChecked is false, so every entry starts unchecked.
                    var checkBox = new TELRIRIXCheckBox(item, isChecked: false);
                    if(m_ContentLayout.Children.IndexOf(checkBox) < 0)
                        m_ContentLayout.Children.Add(checkBox);
                }

            }


            //Empty Entry element, to prevent keyboard from opening automatically

            m_PopupDialog = new PopupProvider();
            m_ContentLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());
            // With delete, Save gets its own full-width row and Delete sits beside the close
            // button in a second row; without it, Save and close share one row.
            if (withDelete)
            {
                m_ContentLayout.Children.Add(m_SaveButton);
                m_ContentLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());
                var layoutParent = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5
                };
                layoutParent.Children.Add(m_DeleteButton);
                layoutParent.Children.Add(CloseButton);
                m_ContentLayout.Children.Add(layoutParent);
            }
            else
            {
                var lbutton = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5
                };
                lbutton.Children.Add(m_SaveButton);
                lbutton.Children.Add(CloseButton);
                m_ContentLayout.Children.Add(lbutton);
            }

            TELRIRIXTitleFrame titleFrame;

            // A null or empty title falls back to the translated Select caption.
            if (!string.IsNullOrEmpty(title))
            {
                titleFrame = new TELRIRIXTitleFrame(title, "", "");
            }
            else
            {
                titleFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Select), "", "");
            }
            // Only the content stack scrolls here; the title frame itself is placed in a
            // ContentView rather than a ScrollView.
            titleFrame.AddViews(new ScrollView {Content = m_ContentLayout});
            base.Content = new ContentView
            {
                Content = m_PopupDialog.GetPopupBase(titleFrame)
            };
        }


        /// <summary>
        /// Lists dictionary keys as checkboxes; tapping a row passes its paired value to
        /// SelectedObject and closes the popup. For example, {"Red": 1, "Blue": 2} shows two rows,
        /// and tapping Blue sends 2.
        /// </summary>
        public StringListDialog(Dictionary<string, object> objectList, string closeBtnCaption, string infoText="", string title="", bool withSeparator = true) : base(true)
        {
            m_ContentLayout = new StackLayout { Padding = 15, Spacing = 20 };

            // The optional info label goes above the leading separator.
            if(!string.IsNullOrEmpty(infoText))
                m_ContentLayout.Children.Add(new TELRIRIXLabel(infoText, true));

            m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            foreach (var item in objectList)
            {
                var label = new TELRIRIXCheckBox(item.Key, false);
                
                //on iOS add to layout when object not already there.
                if (m_ContentLayout.Children.IndexOf(label) < 0)
                {
                    // foreach gives each iteration its own item, so each lambda sends the value of
                    // its own entry rather than the last one.
                    label.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => { OnSelectCheckBoxObject(item.Value, null); })
                    });
                    label.BindingContext = item.Value;
                    m_ContentLayout.Children.Add(label);
                }
            }

            m_PopupDialog = new PopupProvider();
            if (!string.IsNullOrEmpty(closeBtnCaption))
                m_PopupDialog.SetCloseButtonText(closeBtnCaption);

            m_ContentLayout.Children.Add(m_PopupDialog.CloseButton);

            // A null or empty title keeps the translated Select caption.
            var defaultTitle = TranslationManager.GetTranslation(TranslationType.Select);

            if (!string.IsNullOrEmpty(title))
                defaultTitle = title;

            var titleFrame = new TELRIRIXTitleFrame(defaultTitle, "", "");
            titleFrame.AddLayout(m_ContentLayout);
            base.Content = new ScrollView
            {
                Content = m_PopupDialog.GetPopupBase(titleFrame)
            };
        }

        /// <summary>
        /// Display-only variant: the strings become labels with no tap handlers, optionally
        /// separated by lines, and only the close button is offered.
        /// </summary>
        public StringListDialog(IEnumerable<string> textList, string closeBtnCaption, string title = "", bool withSeparator = true) : base(true)
        {
            m_ContentLayout = new StackLayout { Padding = 15, Spacing = 20 };
            m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            foreach (var item in textList)
            {
                var label = new TELRIRIXLabel(item, false);
                m_ContentLayout.Children.Add(label);

                if (withSeparator)
                {
                    m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());
                }
            }

            m_PopupDialog = new PopupProvider();
            if (!string.IsNullOrEmpty(closeBtnCaption))
                m_PopupDialog.SetCloseButtonText(closeBtnCaption);
            m_ContentLayout.Children.Add(m_PopupDialog.CloseButton);


            var defaultTitle = TranslationManager.GetTranslation(TranslationType.Select);

            if (!string.IsNullOrEmpty(title))
                defaultTitle = title;

            var titleFrame = new TELRIRIXTitleFrame(defaultTitle, "", "");
            titleFrame.AddLayout(m_ContentLayout);
            base.Content = new ScrollView
            {
                Content = m_PopupDialog.GetPopupBase(titleFrame)
            };
        }


        /// <summary>
        /// Shows each key with its count as a badge row built by BadgeHelper. Tapping a row reports
        /// the key through OnLayoutSelectTapped, and the optional Save button collects checked rows
        /// through SetSelectedLayoutItems.
        /// </summary>
        public StringListDialog(Dictionary<string, int> textList, bool withSaveButton = false, string title = "") : base(true)
        {
            m_ContentLayout = new StackLayout { Padding = 15, Spacing = 20 };

            m_SaveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Save),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = withSaveButton
            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            // Save here goes to SetSelectedLayoutItems, which looks for a checkbox as the first
            // child of each row layout rather than for checkbox children directly.
            m_SaveButton.Clicked += SetSelectedLayoutItems;

        m_InfoText = new TELRIRIXLabel("", false)
        {
            IsVisible = false
        };

        m_ContentLayout.Children.Add(m_InfoText);
        m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

        // Rows are added after the info label and separator, so they start at child index 2.
        AddCheckBoxBadgeTextToContentLayout(textList);

            //Empty Entry element, to prevent keyboard from opening automatically
            m_ContentLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());
            var lbutton = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            lbutton.Children.Add(m_SaveButton);
            
            lbutton.Children.Add(CloseButton);
            
            m_ContentLayout.Children.Add(lbutton);

            TELRIRIXTitleFrame titleFrame;

            if (!string.IsNullOrEmpty(title))
            {
                titleFrame = new TELRIRIXTitleFrame(title, "", "");
            }
            else
            {
                titleFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Select), "", "");
            }
            titleFrame.AddViews(new ScrollView { Content = m_ContentLayout });
            // Uses the inherited GetPopupBase, since m_PopupDialog is not created in this
            // constructor.
            base.Content = new ContentView
            {
                Content = GetPopupBase(titleFrame)
            };
        }
    
        /// <summary>
        /// Multiple-choice list whose boxes start in the state given by each value. For example,
        /// {"A": true, "B": false} shows A checked and B unchecked; saving without changes leaves
        /// SelectedItems holding just "A".
        /// </summary>
        public StringListDialog(Dictionary<string, bool> textList, bool withSaveButton = false, string title = "") : base(true)
        {
            m_ContentLayout = new StackLayout { Padding = 15, Spacing = 20 };

            // Created before Save can be pressed, since SetSelectedItems appends to it without a
            // null check.
            SelectedItems = new List<string>();

            m_SaveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Save),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = withSaveButton
            };
            m_SaveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            m_SaveButton.Clicked += OnSaveButtonClick;
            m_InfoText = new TELRIRIXLabel("", false)
            {
                IsVisible = false
            };

            m_ContentLayout.Children.Add(m_InfoText);
            m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            foreach (var item in textList)
            {
                var checkBox = new TELRIRIXCheckBox(item.Key, item.Value);
                if (m_ContentLayout.Children.IndexOf(checkBox) < 0)
                {
                    m_ContentLayout.Children.Add(checkBox);
                }
            }
            m_ContentLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());
            var lbutton = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            lbutton.Children.Add(m_SaveButton);
            lbutton.Children.Add(CloseButton);
            m_ContentLayout.Children.Add(lbutton);

            TELRIRIXTitleFrame titleFrame;

            if (!string.IsNullOrEmpty(title))
            {
                titleFrame = new TELRIRIXTitleFrame(title, "", "");
            }
            else
            {
                titleFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Select), "", "");
            }
            titleFrame.AddViews(new ScrollView { Content = m_ContentLayout });
            base.Content = new ContentView
            {
                Content = GetPopupBase(titleFrame)
            };
        }

        /// <summary>
        /// Hosts a caller-built ListView under a centered title. The only button is the inherited
        /// close button, so handling of a chosen item belongs to the ListView's own events.
        /// </summary>
        public StringListDialog(ListView itemsListView, string title = "") : base(true)
        {
            m_ContentLayout = new StackLayout { Padding = 15, Spacing = 20 };

            m_InfoText = new TELRIRIXLabel("", false)
            {
                IsVisible = false
            };

            m_ContentLayout.Children.Add(m_InfoText);

            m_ContentLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            m_ContentLayout.Children.Add(itemsListView);

            m_ContentLayout.Children.Add(DataLayoutProvider.GetEmptyComponent());

            var lbutton = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            
            lbutton.Children.Add(CloseButton);
            m_ContentLayout.Children.Add(lbutton);

            TELRIRIXTitleFrame titleFrame;

            if (!string.IsNullOrEmpty(title))
            {
                // The title is prefixed with a newline, which pushes its text down one line.
                titleFrame = new TELRIRIXTitleFrame("\n" + title, "", "");
            }
            else
            {
                titleFrame = new TELRIRIXTitleFrame("\n" + TranslationManager.GetTranslation(TranslationType.Select), "", "");
            }
            titleFrame.AddViews(new ScrollView { Content = m_ContentLayout });

            titleFrame.SetTitleAlignmentCenter();

            // Padding is raised to 20 after construction, replacing the 15 set above, and the
            // popup padding is set to the same value.
            m_ContentLayout.Padding = new Thickness(20);
            SetPopUpPadding(20);
            // The popup is placed centered both vertically and horizontally.
            Content = new ScrollView
            {
                Content = GetPopUpProviderLayout(titleFrame, verticalPosition: LayoutOptions.Center, horizontalPosition: LayoutOptions.Center, popUpWidth: Width)
            };
        }

        #endregion


        #region Methods

        private void AddTextToContentLayout(IEnumerable<string> textList)
        {
            foreach (var telririxLabel in textList)
            {
                var label = new TELRIRIXLabel(telririxLabel, false);

                //on iOS add to layout when object not already there.
                if (m_ContentLayout.Children.IndexOf(label) < 0)
                {
                    label.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(() => { OnSelectTapped(label, null); })
                    });
                    m_ContentLayout.Children.Add(label);
                }
            }
        }

        private void AddCheckBoxTextToContentLayout(IEnumerable<string> textList)
        {
            SelectedItems = new List<string>();
            foreach (var item in textList)
            {
                var checkBox = new TELRIRIXCheckBox(item, isChecked: false);
                if (m_ContentLayout.Children.IndexOf(checkBox) < 0)
                {
                    m_ContentLayout.Children.Add(checkBox);
                }
            }
        }
        private void AddCheckBoxBadgeTextToContentLayout(Dictionary<string, int> textList)
        {
            int iBadgeColor = 0;
            foreach (var kvp in textList)
            {
                // OnLayoutSelectTapped is handed to the row as its tap callback;
                // SetSelectedLayoutItems later reads the row's first child as a TELRIRIXCheckBox.
                var outterLayout = DorveRio.Ui.Extensions.BadgeHelper.GetImageLayoutBadge(kvp.Key, kvp.Value, OnLayoutSelectTapped, Color.FromHex("#404040"));
                // The key is kept as the row's BindingContext.
                outterLayout.BindingContext = kvp.Key;
                m_ContentLayout.Children.Add(outterLayout);
                iBadgeColor++;
            }
        }
        /// <summary>
        /// Reveals the info label at the top of the list and hides m_PopupDialog's close button
        /// when m_PopupDialog exists; it is null in three constructors, hence the check. The text
        /// color changes only when one is given, otherwise the label keeps its current color.
        /// </summary>
        public void SetInfoText(string text, Color? textColor = null)
        {
            m_InfoText.IsVisible = true;
            m_InfoText.Text = text;
            if (m_PopupDialog != null)
                m_PopupDialog.CloseButton.IsVisible = false;
            if (textColor != null)
            {
                m_InfoText.TextColor = textColor.Value;
            }
        }

        public void SetSaveButtonText(string text)
        {
            m_SaveButton.SetButtonText(text);
        }

        /// <summary>
        /// A null color defaults to red; the button text is always set to white.
        /// </summary>
        public void SetDeleteButtonText(string text, Color? backgdColor = null)
        {
            if (backgdColor == null)
                backgdColor = Color.Red;
            m_DeleteButton.SetButtonText(text);
            m_DeleteButton.SetButtonColor(backgdColor.Value, Color.White);
        }

        #endregion



        #region Events

        /// <summary>
        /// Runs after Save has filled SelectedItems and before the popup is popped.
        /// </summary>
        public Action SaveClose { get; set; }

        /// <summary>
        /// sender must be an TELRIRIXLabel, or the cast throws. The Count &gt; 2 guard shows a "list is
        /// empty" alert instead of selecting anything.
        /// </summary>
        private void OnSelectTapped(object sender, EventArgs args)
        {
            if (m_ContentLayout.Children.Count > 2)
            {
                SelectedText?.Invoke(((TELRIRIXLabel)sender).Text);
                // PopPopupAsync is not awaited, so the callback above has already run and this
                // handler returns before the popup removal finishes.
                Navigation.PopPopupAsync();
            }
            else
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.New), TranslationManager.GetTranslation(TranslationType.AppDefinedListIsEmpty), TranslationManager.GetTranslation(TranslationType.Save));
            }
                
        }

        /// <summary>
        /// sender here is the dictionary value captured by the tap command, not a view; it is
        /// handed to SelectedObject unchanged.
        /// </summary>
        private void OnSelectCheckBoxObject(object sender, EventArgs args)
        {
            if (m_ContentLayout.Children.Count > 2)
            {
                SelectedObject?.Invoke(sender);
                Navigation.PopPopupAsync();
            }
            else
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.New), TranslationManager.GetTranslation(TranslationType.AppDefinedListIsEmpty), TranslationManager.GetTranslation(TranslationType.Save));
            }

        }

        /// <summary>
        /// Scans from index 2 to skip the info label and the separator. Any child that is not an
        /// TELRIRIXCheckBox, such as spacers or the button row, is skipped. Checked texts are appended
        /// to whatever SelectedItems already holds.
        /// </summary>
        private void SetSelectedItems()
        {
            for (int iChildCount = 2; iChildCount < m_ContentLayout.Children.Count; iChildCount++)
            {
                var checkBox = m_ContentLayout.Children[iChildCount] as TELRIRIXCheckBox;
                if (checkBox != null && checkBox.IsChecked)
                {
                    SelectedItems.Add(checkBox.GetCheckBoxText());
                }
            }
        }

        /// <summary>
        /// Clears first, so repeated saves do not pile up entries. Only StackLayout children whose
        /// first child is a checked TELRIRIXCheckBox count. For example, three badge rows with the
        /// second one checked give a list holding only that row's text.
        /// </summary>
        private void SetSelectedLayoutItems(object sender, EventArgs args)
        {
            if (SelectedItems == null)
                SelectedItems = new List<string>();
            SelectedItems.Clear();
            for (int iChildCount = 2; iChildCount < m_ContentLayout.Children.Count; iChildCount++)
            {
                var outterLayout = m_ContentLayout.Children[iChildCount] as StackLayout;
                if (outterLayout != null && outterLayout.Children.Count > 0)
                {
                    var checkBox = outterLayout.Children[0] as TELRIRIXCheckBox;
                    if (checkBox != null && checkBox.IsChecked)
                    {
                        SelectedItems.Add(checkBox.GetCheckBoxText());
                    }
                }
            }
            // SaveClose sees the freshly filled list before the popup closes.
            SaveClose?.Invoke();
            Navigation.PopPopupAsync();

        }
        /// <summary>
        /// Called by a badge row with that row's key text; no checkbox state is read here.
        /// </summary>
        private void OnLayoutSelectTapped(string selectedText)
        {
            
            SelectedText?.Invoke(selectedText);
            Navigation.PopPopupAsync();
        }


        /// <summary>
        /// SetSelectedItems runs first so DoDelete can read the checked texts from SelectedItems,
        /// then the popup closes.
        /// </summary>
        public void OnDeleteClicked(object sender, EventArgs args)
        {
            SetSelectedItems();
            DoDelete?.Invoke();
            Navigation.PopPopupAsync();
        }

        private void OnCheckBoxClic(object sender, EventArgs args)
        {
            var currentCheckbox = (TELRIRIXCheckBox)sender;

            if (currentCheckbox != null)
            {
                //set all checkboxes unchecked which belong to this dialog (only one check is possible)
                for (int iFormIndex = 0; iFormIndex < m_ContentLayout.Children.Count; iFormIndex++)
                {
                    try
                    {
                        var loopCheckboxMatch = (TELRIRIXCheckBox)m_ContentLayout.Children[iFormIndex];

                        if (loopCheckboxMatch != null &&
                            loopCheckboxMatch != currentCheckbox &&
                            loopCheckboxMatch.IsChecked)
                        {
                            loopCheckboxMatch.SetChecked();
                        }
                    }
                    catch (Exception)
                    {
                        //Cannot cast to checkbox....layout seperator object
                    }
                }
            }
        }

        /// <summary>
        /// Fills SelectedItems without clearing it first, runs SaveClose, then closes the popup.
        /// </summary>
        private void OnSaveButtonClick(object sender, EventArgs args)
        {
            SetSelectedItems();
            SaveClose?.Invoke();
            Navigation.PopPopupAsync();
        }

        #endregion
    }
}

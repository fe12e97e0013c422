// Stand-in for the view renderers of Xamarin.Forms.Platform.Android: draws the visible pages as
// numbered text lines and binds each number to what a touch on that control does in the real
// renderer (Button.SendClicked, TapGestureRecognizer.SendTapped, ListView.NotifyRowTapped,
// TableView row selection, ToolbarItem activation, tab selection, ...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class ScreenItem
    {
        public string Text;
        public bool Enabled = true;
        public Action Tap;
        public Func<string, bool> Type;
        public Func<string, bool> Pick;
    }

    internal sealed class ScreenView
    {
        const int MaxRows = 200;
        readonly StringBuilder m_Text = new StringBuilder();

        public List<ScreenItem> Items { get; } = new List<ScreenItem>();

        public string Text => m_Text.ToString();

        /// <summary>
        /// chain: the visible pages, outermost first; popups: the popup stack, top last. Only the
        /// top popup is numbered when popups are open, as it covers the page.
        /// </summary>
        public void Build(List<Page> chain, IReadOnlyList<Page> popups)
        {
            if (chain.Count == 0)
            {
                Line("== (no page) ==");
                return;
            }

            var leaf = chain[chain.Count - 1];
            Line("== " + leaf.Title + " (" + leaf.GetType().Name + ") ==");

            if (popups.Count > 0)
            {
                Line("(covered by a popup)");
                for (int i = 0; i < popups.Count - 1; i++)
                    Line("-- popup: " + popups[i].Title + " (" + popups[i].GetType().Name + ") --");
                var top = popups[popups.Count - 1];
                Line("-- popup: " + top.Title + " (" + top.GetType().Name + ") --");
                Screen.Hook(top);
                WalkPage(top);
                return;
            }

            foreach (var page in chain)
            {
                if (page is MultiPage<Page> multi)
                {
                    foreach (var child in multi.Children)
                    {
                        var tab = child;
                        Add("tab: " + tab.Title + (tab == multi.CurrentPage ? " (current)" : ""), tap: () => multi.CurrentPage = tab);
                    }
                }
            }

            // The toolbar shows the items of the pages on screen, not those of a flyout menu.
            var flyouts = chain.OfType<FlyoutPage>().Select(f => f.Flyout).ToList();
            var toolbar = chain.Where(p => !flyouts.Contains(p)).SelectMany(p => p.ToolbarItems).Distinct()
                .OrderBy(t => t.Order == ToolbarItemOrder.Secondary ? 1 : 0).ThenBy(t => t.Priority).ToList();
            foreach (var item in toolbar)
            {
                var toolbarItem = item;
                var name = !string.IsNullOrEmpty(item.Text) ? item.Text : FileName(item.IconImageSource);
                Add("toolbar: " + name + (item.Order == ToolbarItemOrder.Secondary ? " (menu)" : ""), item.IsEnabled,
                    () => ((IMenuItemController)toolbarItem).Activate());
            }

            foreach (var page in chain.OfType<FlyoutPage>())
            {
                var flyoutPage = page;
                if (flyoutPage.ShouldShowToolbarButton())
                    Add("menu: " + (flyoutPage.IsPresented ? "close" : "open"), tap: () => flyoutPage.IsPresented = !flyoutPage.IsPresented);
                if (flyoutPage.IsPresented && flyoutPage.Flyout != null)
                {
                    Line("-- menu: " + flyoutPage.Flyout.Title + " --");
                    WalkPage(flyoutPage.Flyout);
                    Line("-- end of menu --");
                }
            }

            WalkPage(leaf);
        }

        void WalkPage(Page page)
        {
            if (page is ContentPage content && content.Content != null)
                Walk(content.Content, false);
            else if (page is TemplatedPage)
                foreach (var child in ((IElementController)page).LogicalChildren)
                    Walk(child, false);
        }

        void Line(string text)
        {
            m_Text.Append(text).Append('\n');
        }

        ScreenItem Add(string text, bool enabled = true, Action tap = null)
        {
            var item = new ScreenItem { Text = text, Enabled = enabled, Tap = tap };
            Items.Add(item);
            m_Text.Append('[').Append(Items.Count).Append("] ").Append(text).Append(enabled ? "" : " (disabled)").Append('\n');
            return item;
        }

        /// <summary>
        /// summarized: the element's texts are already shown by the row or tappable view it is in,
        /// so only controls of their own are listed.
        /// </summary>
        void Walk(Element element, bool summarized)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;

            Screen.Hook(element);
            var view = element as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            Action tapGesture = taps.Count > 0 ? () => { foreach (var tap in taps) tap.SendTapped(view); } : (Action)null;
            bool enabled = !(element is VisualElement ve) || ve.IsEnabled;
            var stroke = view != null ? Screen.PadStroke?.Invoke(view) : null;
            if (stroke != null)
                Add("signature pad (tap to draw a stroke)", enabled, stroke);

            switch (element)
            {
                case ListView listView:
                    WalkListView(listView);
                    return;
                case TableView tableView:
                    WalkTableView(tableView);
                    return;
                case Label label:
                    if (!summarized || tapGesture != null)
                        Add("label: " + LabelText(label) + (tapGesture != null ? " (tap)" : ""), enabled, tapGesture);
                    return;
                case Button button:
                    Add("button: " + (!string.IsNullOrEmpty(button.Text) ? button.Text : FileName(button.ImageSource)), enabled, () => ((IButtonController)button).SendClicked());
                    return;
                case ImageButton imageButton:
                    Add("button: " + FileName(imageButton.Source), enabled, () => ((IButtonController)imageButton).SendClicked());
                    return;
                case SearchBar searchBar:
                    Add("search \"" + searchBar.Placeholder + "\": " + searchBar.Text, enabled, () => searchBar.Focus()).Type = text => TypeSearch(searchBar, text);
                    return;
                case Entry entry:
                    Add("entry \"" + entry.Placeholder + "\": " + (entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text), enabled, () => entry.Focus())
                        .Type = text => TypeEntry(entry, text);
                    return;
                case Editor editor:
                    Add("editor \"" + editor.Placeholder + "\": " + OneLine(editor.Text), enabled, () => editor.Focus()).Type = text => TypeEditor(editor, text);
                    return;
                case Switch toggle:
                    Add("switch: " + (toggle.IsToggled ? "on" : "off"), enabled, () => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case CheckBox checkBox:
                    Add("checkbox: " + (checkBox.IsChecked ? "[x]" : "[ ]"), enabled, () => checkBox.IsChecked = !checkBox.IsChecked);
                    return;
                case Picker picker:
                    Add("picker \"" + picker.Title + "\": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "")
                        + " (" + string.Join(" | ", picker.Items) + ")", enabled, () => picker.Focus())
                        .Pick = text => PickItem(picker, text);
                    return;
                case DatePicker datePicker:
                    Add("date picker: " + datePicker.Date.ToString(string.IsNullOrEmpty(datePicker.Format) ? "d" : datePicker.Format), enabled, () => datePicker.Focus())
                        .Type = text => Focused(datePicker, () => Screen.SetDate(datePicker, text));
                    return;
                case TimePicker timePicker:
                    Add("time picker: " + DateTime.Today.Add(timePicker.Time).ToString(string.IsNullOrEmpty(timePicker.Format) ? "t" : timePicker.Format), enabled, () => timePicker.Focus())
                        .Type = text => Focused(timePicker, () => Screen.SetTime(timePicker, text));
                    return;
                case Stepper stepper:
                    Add("stepper: " + stepper.Value + " (" + stepper.Minimum + " - " + stepper.Maximum + ")", enabled)
                        .Type = text => SetNumber(text, value => stepper.Value = value);
                    return;
                case Slider slider:
                    Add("slider: " + slider.Value + " (" + slider.Minimum + " - " + slider.Maximum + ")", enabled)
                        .Type = text => SetNumber(text, value => slider.Value = value);
                    return;
                case WebView webView:
                    Add("web view: " + WebSource(webView.Source), enabled, tapGesture);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        Add("activity indicator: running");
                    return;
                case Image image:
                    if (tapGesture != null)
                        Add("tap: " + FileName(image.Source), enabled, tapGesture);
                    return;
            }

            if (tapGesture != null)
            {
                var texts = Texts(element);
                Add("tap: " + (texts.Count > 0 ? string.Join(" | ", texts) : element.GetType().Name), enabled, tapGesture);
                summarized = true;
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, summarized);
        }

        void WalkListView(ListView listView)
        {
            if (listView.HeaderElement != null)
                Walk(listView.HeaderElement, false);

            var items = (ITemplatedItemsList<Cell>)listView.TemplatedItems;
            int rows = 0;
            if (listView.IsGroupingEnabled)
            {
                for (int g = 0; g < items.Count && rows < MaxRows; g++)
                {
                    var group = items.GetGroup(g);
                    Line("-- " + (group.HeaderContent != null ? CellText(group.HeaderContent) : group.Name) + " --");
                    for (int i = 0; i < group.Count && rows < MaxRows; i++, rows++)
                    {
                        int groupIndex = g, index = i;
                        var cell = group[i];
                        AddRow(cell, () => listView.NotifyRowTapped(groupIndex, index, cell));
                    }
                }
            }
            else
            {
                for (int i = 0; i < items.Count && rows < MaxRows; i++, rows++)
                {
                    int index = i;
                    var cell = items[i];
                    AddRow(cell, () => listView.NotifyRowTapped(index, cell));
                }
            }

            int total = listView.IsGroupingEnabled ? Enumerable.Range(0, items.Count).Sum(g => items.GetGroup(g).Count) : items.Count;
            if (total == 0)
                Line("(empty list)");
            else if (total > rows)
                Line("(" + (total - rows) + " more rows)");

            if (listView.FooterElement != null)
                Walk(listView.FooterElement, false);
        }

        void WalkTableView(TableView tableView)
        {
            var model = ((ITableViewController)tableView).Model;
            for (int s = 0; s < model.GetSectionCount(); s++)
            {
                var title = model.GetSectionTitle(s);
                if (!string.IsNullOrEmpty(title))
                    Line("-- " + title + " --");

                for (int r = 0; r < model.GetRowCount(s); r++)
                {
                    int section = s, row = r;
                    var cell = model.GetCell(s, r);
                    switch (cell)
                    {
                        case SwitchCell switchCell:
                            Add("switch: " + switchCell.Text + " " + (switchCell.On ? "on" : "off"), cell.IsEnabled, () => switchCell.On = !switchCell.On);
                            break;
                        case EntryCell entryCell:
                            Add("entry " + entryCell.Label + ": " + entryCell.Text, cell.IsEnabled).Type = text =>
                            {
                                entryCell.Text = text;
                                ((IEntryCellController)entryCell).SendCompleted();
                                return true;
                            };
                            break;
                        default:
                            AddRow(cell, () => model.RowSelected(section, row));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A row shows the texts of its cell; a tap selects it, unless the cell's view handles
        /// taps itself. Controls inside the cell follow as items of their own.
        /// </summary>
        void AddRow(Cell cell, Action select)
        {
            Action tap = select;
            if (cell is ViewCell viewCell && viewCell.View != null)
            {
                Screen.Hook(viewCell.View);
                var taps = viewCell.View.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps.Count > 0)
                    tap = () => { foreach (var t in taps) t.SendTapped(viewCell.View); };
            }

            Add("row: " + CellText(cell), cell.IsEnabled, tap);

            if (cell is ViewCell withView && withView.View != null && withView.View.IsVisible)
                foreach (var child in ((IElementController)withView.View).LogicalChildren)
                    Walk(child, true);
        }

        static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell textCell:
                    return string.IsNullOrEmpty(textCell.Detail) ? textCell.Text : textCell.Text + " | " + textCell.Detail;
                case SwitchCell switchCell:
                    return switchCell.Text + " " + (switchCell.On ? "on" : "off");
                case EntryCell entryCell:
                    return entryCell.Label + ": " + entryCell.Text;
                case ViewCell viewCell:
                    return viewCell.View == null ? "" : string.Join(" | ", Texts(viewCell.View));
                default:
                    return cell.GetType().Name;
            }
        }

        /// <summary>
        /// The texts of the visible labels inside element; image names when it has no labels.
        /// </summary>
        static List<string> Texts(Element element)
        {
            var texts = new List<string>();
            var images = new List<string>();
            Collect(element, texts, images);
            return texts.Count > 0 ? texts : images;
        }

        static void Collect(Element element, List<string> texts, List<string> images)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;

            if (element is Label label)
            {
                var text = LabelText(label);
                if (!string.IsNullOrWhiteSpace(text))
                    texts.Add(text);
                return;
            }

            if (element is Image image)
            {
                var name = FileName(image.Source);
                if (!string.IsNullOrEmpty(name))
                    images.Add("(" + name + ")");
                return;
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
                Collect(child, texts, images);
        }

        static string LabelText(Label label)
        {
            var text = label.Text;
            if (text == null && label.FormattedText != null)
                text = string.Concat(label.FormattedText.Spans.Select(s => s.Text));
            return OneLine(text);
        }

        static string OneLine(string text)
        {
            return (text ?? "").Replace("\r\n", " / ").Replace('\n', ' ').Replace('\r', ' ');
        }

        static string FileName(ImageSource source)
        {
            return (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString() ?? "";
        }

        static string WebSource(WebViewSource source)
        {
            switch (source)
            {
                case UrlWebViewSource url:
                    return url.Url;
                case HtmlWebViewSource html:
                    return "html, " + (html.Html ?? "").Length + " characters";
                default:
                    return "";
            }
        }

        // ---- typing as a user does: focus, text, done key, focus gone ----

        static bool Focused(VisualElement element, Func<bool> change)
        {
            Screen.SetFocus(element);
            bool done = change();
            Screen.ClearFocus(element);
            return done;
        }

        static string Limit(InputView input, string text)
        {
            return input.MaxLength >= 0 && text.Length > input.MaxLength ? text.Substring(0, input.MaxLength) : text;
        }

        static bool TypeEntry(Entry entry, string text)
        {
            return Focused(entry, () =>
            {
                entry.Text = Limit(entry, text);
                ((IEntryController)entry).SendCompleted();
                return true;
            });
        }

        static bool TypeEditor(Editor editor, string text)
        {
            return Focused(editor, () =>
            {
                editor.Text = Limit(editor, text);
                ((IEditorController)editor).SendCompleted();
                return true;
            });
        }

        static bool TypeSearch(SearchBar searchBar, string text)
        {
            return Focused(searchBar, () =>
            {
                searchBar.Text = Limit(searchBar, text);
                ((ISearchBarController)searchBar).OnSearchButtonPressed();
                return true;
            });
        }

        static bool PickItem(Picker picker, string text)
        {
            return Focused(picker, () => Screen.SelectItem(picker, text.Trim()));
        }

        static bool SetNumber(string text, Action<double> set)
        {
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value))
                return false;

            set(value);
            return true;
        }
    }
}

// The page on top as text, with a number on everything the user can act on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Prism.Common;
using Xamarin.Forms;

namespace DeviceStandIn
{
    /// <summary>Something on screen the user can act on, under its number.</summary>
    internal sealed class ScreenTarget
    {
        public ScreenTarget(int number, string kind, Element element)
        {
            Number = number;
            Kind = kind;
            Element = element;
        }

        public int Number { get; }

        /// <summary>button, entry, switch, checkbox, radio, tap, item, tab, toolbar.</summary>
        public string Kind { get; }

        public Element Element { get; }

        /// <summary>What a tap does (null when a tap means nothing here).</summary>
        public Action Tap { get; set; }
    }

    internal sealed class ScreenRenderer
    {
        private readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> _itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        private readonly List<string> _lines = new List<string>();
        private List<ScreenTarget> _targets = new List<ScreenTarget>();
        private int _indent;

        /// <summary>The targets of the last render, by number.</summary>
        public IReadOnlyList<ScreenTarget> Targets => _targets;

        /// <summary>The WebViews of the last render, in screen order.</summary>
        public List<WebView> WebViews { get; } = new List<WebView>();

        public string Render(Application application, IEnumerable<string> dialogs)
        {
            _lines.Clear();
            _targets = new List<ScreenTarget>();
            WebViews.Clear();
            _indent = 0;

            Page root = ScreenTracker.TopRoot(application);
            if (root == null)
            {
                _lines.Add("(nothing on screen)");
            }
            else
            {
                RenderPage(root);
            }

            foreach (string dialog in dialogs)
            {
                _lines.Add(dialog);
            }

            return string.Join(Environment.NewLine, _lines) + Environment.NewLine;
        }

        private void RenderPage(Page root)
        {
            var chain = new List<Page>();
            for (Page page = root; page != null; page = PageUtilities.GetInnerPage(page))
            {
                chain.Add(page);
            }

            Page shown = chain[chain.Count - 1];
            string title = string.IsNullOrEmpty(shown.Title) ? shown.GetType().Name : shown.Title;
            _lines.Add($"== {title} ==" + (chain.Any(page => page.IsBusy) ? " (busy)" : string.Empty));
            _lines.Add("(" + string.Join(" > ", chain.Select(DescribeContainer)) + (root.Parent is Application && root != Application.Current?.MainPage ? ", modal" : string.Empty) + ")");

            FlyoutPage flyoutPage = chain.OfType<FlyoutPage>().FirstOrDefault();
            if (flyoutPage != null && flyoutPage.IsPresented && flyoutPage.Flyout != null)
            {
                _lines.Add("-- menu --");
                RenderPageBody(flyoutPage.Flyout);
                _lines.Add("-- end of menu --");
            }

            foreach (Page page in chain)
            {
                if (page is TabbedPage tabbedPage)
                {
                    RenderTabs(tabbedPage);
                }
            }

            View titleView = chain.Select(NavigationPage.GetTitleView).LastOrDefault(view => view != null);
            if (titleView != null)
            {
                RenderElement(titleView);
            }

            foreach (ToolbarItem item in chain.SelectMany(page => page.ToolbarItems))
            {
                ToolbarItem toolbarItem = item;
                AddTarget("toolbar", toolbarItem, $"toolbar: {toolbarItem.Text}", () => ((IMenuItemController)toolbarItem).Activate());
            }

            RenderPageBody(shown);
        }

        private static string DescribeContainer(Page page)
        {
            switch (page)
            {
                case NavigationPage navigationPage:
                    return $"{page.GetType().Name}[{navigationPage.StackDepth}]";
                default:
                    return page.GetType().Name;
            }
        }

        private void RenderTabs(TabbedPage tabbedPage)
        {
            foreach (Page child in tabbedPage.Children)
            {
                Page tab = child;
                string mark = tab == tabbedPage.CurrentPage ? " (current)" : string.Empty;
                AddTarget("tab", tab, $"tab: {tab.Title}{mark}", () => tabbedPage.CurrentPage = tab);
            }
        }

        private void RenderPageBody(Page page)
        {
            switch (page)
            {
                case ContentPage contentPage:
                    RenderElement(contentPage.Content);
                    break;
                case TemplatedPage templatedPage:
                    RenderChildren(templatedPage);
                    break;
            }
        }

        private void RenderElement(Element element)
        {
            if (element == null || (element is VisualElement visual && !visual.IsVisible))
            {
                return;
            }

            View view = element as View;
            // Only the first TapGestureRecognizer on a view becomes its tap action, and its
            // NumberOfTapsRequired is not checked, so one tap here fires it. On a device each tap
            // recognizer fires only when its own tap count is reached, and every recognizer whose
            // count is met fires.
            TapGestureRecognizer tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            switch (element)
            {
                case Label label:
                    string text = LabelText(label);
                    if (tap != null)
                    {
                        AddTapTarget(view, tap, text);
                    }
                    else if (!string.IsNullOrEmpty(text))
                    {
                        AddLines(text);
                    }

                    return;
                case Button button:
                    AddTarget("button", button, $"button: {button.Text}{Disabled(button)}", button.IsEnabled ? button.SendClicked : (Action)null);
                    return;
                case ImageButton imageButton:
                    AddTarget("button", imageButton, $"button: [image {DescribeSource(imageButton.Source)}]{Disabled(imageButton)}", imageButton.IsEnabled ? imageButton.SendClicked : (Action)null);
                    return;
                case Entry entry:
                    // Entries, editors, search bars, switches, checkboxes, pickers and the date
                    // and time pickers get a number but no Tap action. On a device, tapping one
                    // focuses it, flips it or opens its chooser.
                    AddTarget("entry", entry, $"entry{Placeholder(entry.Placeholder)}: {Shown(entry.Text, entry.IsPassword)}{Disabled(entry)}", null);
                    return;
                case Editor editor:
                    AddTarget("entry", editor, $"editor{Placeholder(editor.Placeholder)}: {Shown(editor.Text, false)}{Disabled(editor)}", null);
                    return;
                case SearchBar searchBar:
                    AddTarget("entry", searchBar, $"search{Placeholder(searchBar.Placeholder)}: {Shown(searchBar.Text, false)}{Disabled(searchBar)}", null);
                    return;
                case Switch toggle:
                    AddTarget("switch", toggle, $"switch: {(toggle.IsToggled ? "on" : "off")}{Disabled(toggle)}", null);
                    return;
                case CheckBox checkBox:
                    AddTarget("checkbox", checkBox, $"checkbox: {(checkBox.IsChecked ? "on" : "off")}{Disabled(checkBox)}", null);
                    return;
                case RadioButton radio:
                    AddTarget("radio", radio, $"radio: ({(radio.IsChecked ? "x" : " ")}) {radio.Content}{Disabled(radio)}", () => radio.IsChecked = true);
                    return;
                case Picker picker:
                    AddTarget("picker", picker, $"picker{Placeholder(picker.Title)}: {picker.SelectedItem}{Disabled(picker)}", null);
                    return;
                case DatePicker datePicker:
                    AddTarget("entry", datePicker, $"date: {datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)}{Disabled(datePicker)}", null);
                    return;
                case TimePicker timePicker:
                    AddTarget("entry", timePicker, $"time: {timePicker.Time:hh\\:mm}{Disabled(timePicker)}", null);
                    return;
                case Image image:
                    if (image.Source == null)
                    {
                        return;
                    }

                    if (tap != null)
                    {
                        AddTapTarget(view, tap, $"[image {DescribeSource(image.Source)}]");
                    }
                    else
                    {
                        AddLines($"[image {DescribeSource(image.Source)}]");
                    }

                    return;
                case WebView webView:
                    WebViews.Add(webView);
                    AddLines($"[web {DescribeWebSource(webView.Source)}]");
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        AddLines("[loading]");
                    }

                    return;
                case ProgressBar progressBar:
                    AddLines($"[progress {progressBar.Progress * 100:0}%]");
                    return;
                case ListView listView:
                    RenderListView(listView);
                    return;
                case ItemsView itemsView:
                    RenderItemsView(itemsView);
                    return;
            }

            if (tap != null)
            {
                AddTapTarget(view, tap, null);
                return;
            }

            RenderChildren(element);
        }

        private void RenderChildren(Element element)
        {
            IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
            if (element is Grid)
            {
                // Screen order: row by row, then column by column.
                children = children.OrderBy(child => Grid.GetRow(child)).ThenBy(child => Grid.GetColumn(child)).ToList();
            }

            foreach (Element child in children.ToList())
            {
                RenderElement(child);
            }
        }

        /// <summary>A tappable element: its number, then its content (on the same line when short).</summary>
        private void AddTapTarget(View view, TapGestureRecognizer tap, string ownText)
        {
            ScreenTarget target = AddTarget("tap", view, "tap:", () => tap.SendTapped(view));
            int headerIndex = _lines.Count - 1;
            if (ownText != null)
            {
                _lines[headerIndex] += " " + ownText;
                return;
            }

            int before = _lines.Count;
            _indent++;
            RenderChildren(view);
            _indent--;
            if (_lines.Count == before + 1)
            {
                // One line of content: shown beside the number.
                _lines[headerIndex] += " " + _lines[before].Trim();
                _lines.RemoveAt(before);
            }
        }

        private void RenderListView(ListView listView)
        {
            RenderElement(listView.Header as View);
            IReadOnlyList<Cell> cells = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            // A grouped ListView is reduced to one placeholder line, with no numbered rows. A real
            // ListView shows its group headers and rows. The list header has already been rendered
            // above, and the early return also skips the footer.
            if (listView.IsGroupingEnabled)
            {
                AddLines("[grouped list: not shown]");
                return;
            }

            for (int i = 0; i < cells.Count; i++)
            {
                Cell cell = cells[i];
                int index = i;
                AddTarget("item", cell, "item:", () => listView.NotifyRowTapped(index, cell));
                int headerIndex = _lines.Count - 1;
                int before = _lines.Count;
                _indent++;
                RenderCell(cell);
                _indent--;
                if (_lines.Count == before + 1)
                {
                    _lines[headerIndex] += " " + _lines[before].Trim();
                    _lines.RemoveAt(before);
                }
            }

            RenderElement(listView.Footer as View);
        }

        private void RenderCell(Cell cell)
        {
            switch (cell)
            {
                case ViewCell viewCell:
                    RenderElement(viewCell.View);
                    break;
                case TextCell textCell:
                    AddLines(string.IsNullOrEmpty(textCell.Detail) ? textCell.Text : textCell.Text + " / " + textCell.Detail);
                    break;
                case SwitchCell switchCell:
                    AddLines($"{switchCell.Text}: {(switchCell.On ? "on" : "off")}");
                    break;
                case EntryCell entryCell:
                    AddLines($"{entryCell.Label}: {entryCell.Text}");
                    break;
            }
        }

        /// <summary>CollectionView / CarouselView: each item's template content, bound to the item.</summary>
        private void RenderItemsView(ItemsView itemsView)
        {
            List<object> items = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            Dictionary<object, View> views = _itemViews.GetOrCreateValue(itemsView);
            foreach (object gone in views.Keys.Where(item => !items.Contains(item)).ToList())
            {
                itemsView.RemoveLogicalChild(views[gone]);
                views.Remove(gone);
            }

            if (items.Count == 0)
            {
                switch (itemsView.EmptyView)
                {
                    case View emptyView:
                        RenderElement(emptyView);
                        break;
                    case string emptyText:
                        AddLines(emptyText);
                        break;
                }

                return;
            }

            var selectable = itemsView as SelectableItemsView;
            bool selects = selectable != null && selectable.SelectionMode != SelectionMode.None;
            for (int i = 0; i < items.Count; i++)
            {
                object item = items[i];
                if (!views.TryGetValue(item, out View view))
                {
                    view = CreateItemView(itemsView, item);
                    views[item] = view;
                }

                // Every CarouselView item is rendered at once, each labelled with its position,
                // such as "slide 2/3:". A real CarouselView shows one item at a time and the user
                // swipes between them.
                string slide = itemsView is CarouselView ? $"slide {i + 1}/{items.Count}:" : null;
                if (selects)
                {
                    bool selected = selectable.SelectionMode == SelectionMode.Single
                        ? Equals(selectable.SelectedItem, item)
                        : selectable.SelectedItems?.Contains(item) == true;
                    AddTarget("item", view, "item:" + (selected ? " (selected)" : string.Empty), () => Select(selectable, item));
                }
                else if (slide != null)
                {
                    AddLines(slide);
                }

                if (selects || slide != null)
                {
                    int headerIndex = _lines.Count - 1;
                    int before = _lines.Count;
                    _indent++;
                    RenderElement(view);
                    _indent--;
                    if (_lines.Count == before + 1)
                    {
                        _lines[headerIndex] += " " + _lines[before].Trim();
                        _lines.RemoveAt(before);
                    }
                }
                else
                {
                    RenderElement(view);
                }
            }
        }

        private static View CreateItemView(ItemsView itemsView, object item)
        {
            DataTemplate template = itemsView.ItemTemplate;
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, itemsView);
            }

            View view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            itemsView.AddLogicalChild(view);
            return view;
        }

        private static void Select(SelectableItemsView view, object item)
        {
            if (view.SelectionMode == SelectionMode.Single)
            {
                view.SelectedItem = item;
                return;
            }

            var selected = new List<object>(view.SelectedItems ?? new List<object>());
            if (!selected.Remove(item))
            {
                selected.Add(item);
            }

            view.UpdateSelectedItems(selected);
        }

        private ScreenTarget AddTarget(string kind, Element element, string text, Action tap)
        {
            var target = new ScreenTarget(_targets.Count + 1, kind, element) { Tap = tap };
            _targets.Add(target);
            AddLines($"[{target.Number}] {text}");
            return target;
        }

        private void AddLines(string text)
        {
            if (text == null)
            {
                return;
            }

            string indent = new string(' ', _indent * 2);
            foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
            {
                _lines.Add(indent + line);
            }
        }

        private static string LabelText(Label label)
        {
            string text = label.FormattedText != null
                ? string.Concat(label.FormattedText.Spans.Select(span => span.Text))
                : label.Text;
            switch (label.TextTransform)
            {
                case TextTransform.Uppercase:
                    return text?.ToUpperInvariant();
                case TextTransform.Lowercase:
                    return text?.ToLowerInvariant();
                default:
                    return text;
            }
        }

        private static string Placeholder(string placeholder)
        {
            return string.IsNullOrEmpty(placeholder) ? string.Empty : $" \"{placeholder}\"";
        }

        private static string Shown(string text, bool password)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return password ? new string('*', text.Length) : text;
        }

        private static string Disabled(VisualElement element)
        {
            return element.IsEnabled ? string.Empty : " (disabled)";
        }

        private static string DescribeSource(ImageSource source)
        {
            switch (source)
            {
                case null:
                    return "none";
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case FontImageSource font:
                    return "font " + font.Glyph;
                case StreamImageSource _:
                    return "stream";
            }

            // SvgImageSource (FFImageLoading stand-in) and the like name their resource.
            PropertyInfo resource = source.GetType().GetProperty("Resource");
            return resource?.GetValue(source)?.ToString() ?? source.GetType().Name;
        }

        private static string DescribeWebSource(WebViewSource source)
        {
            switch (source)
            {
                case UrlWebViewSource url:
                    return url.Url;
                case HtmlWebViewSource html:
                    string text = html.Html ?? string.Empty;
                    return "html: " + (text.Length > 60 ? text.Substring(0, 60) + "…" : text);
                default:
                    return "(none)";
            }
        }
    }
}

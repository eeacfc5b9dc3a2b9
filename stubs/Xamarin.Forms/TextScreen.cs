// Stand-in for Xamarin.Forms: the renderer, whose screen is text (Render), typed taps (Tap), the back button (Back) and overlays (alerts, dialogs, notices).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class TextScreen
    {
        private sealed class Overlay
        {
            public View View;
            public Action OnBack;
            public string Title;
            public string Message;
            public string[] Buttons;
            public TaskCompletionSource<string> Answer;
        }

        // One shown text: the element showing it, or a custom action (tab, alert button).
        private sealed class Target
        {
            public Element Element;
            public string Text;
            public Action Action;
        }

        private sealed class Screen
        {
            public readonly StringBuilder Output = new StringBuilder();
            public readonly List<Target> Targets = new List<Target>();
            public readonly HashSet<Element> Shown = new HashSet<Element>();
            public readonly List<ItemsView> ThresholdViews = new List<ItemsView>();
            public bool Bullet;
            public int OverlayTargets;

            public void Line(int indent, string text)
            {
                var prefix = new string(' ', indent * 2);
                if (Bullet)
                {
                    prefix = indent > 0 ? new string(' ', indent * 2 - 2) + "• " : "• ";
                    Bullet = false;
                }
                Output.Append(prefix).AppendLine(text);
            }
        }

        private static readonly List<Overlay> Overlays = new List<Overlay>();
        private static readonly List<string> Notices = new List<string>();
        private static HashSet<Element> _lastShown = new HashSet<Element>();

        public static readonly List<Func<Element, bool>> TapHandlers = new List<Func<Element, bool>>();

        public static event Action<Element> ElementShown;

        public static event Action<Element> ElementHidden;

        public static string Render()
        {
            var frame = BuildSafely();
            lock (Notices)
            {
                foreach (var notice in Notices)
                {
                    frame.Output.AppendLine("» " + notice);
                }
                Notices.Clear();
            }
            var previous = _lastShown;
            _lastShown = frame.Shown;
            foreach (var element in previous.Where(e => !frame.Shown.Contains(e)).ToList())
            {
                ElementHidden?.Invoke(element);
            }
            foreach (var element in frame.Shown.Where(e => !previous.Contains(e)).ToList())
            {
                ElementShown?.Invoke(element);
            }
            // Everything is on screen at once, so a list with a threshold has reached it; once per item count.
            foreach (var view in frame.ThresholdViews)
            {
                view.SendRemainingItemsThresholdReached();
            }
            return frame.Output.ToString();
        }

        public static bool Tap(string text)
        {
            if (text == null)
            {
                return false;
            }
            var frame = BuildSafely();
            var targets = frame.OverlayTargets > 0 ? frame.Targets.Take(frame.OverlayTargets).ToList() : frame.Targets;
            var target = targets.FirstOrDefault(t => t.Text == text)
                ?? targets.FirstOrDefault(t => string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? targets.FirstOrDefault(t => t.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            if (target == null)
            {
                return false;
            }
            if (target.Action != null)
            {
                target.Action();
                return true;
            }
            return FireFrom(target.Element);
        }

        public static bool Back()
        {
            Overlay top;
            lock (Overlays)
            {
                top = Overlays.LastOrDefault();
            }
            if (top != null)
            {
                if (top.Answer != null)
                {
                    Close(top);
                    top.Answer.TrySetResult(null);
                }
                else
                {
                    top.OnBack?.Invoke();
                }
                return true;
            }
            var app = Application.Current;
            var page = app?.ModalPages.LastOrDefault() ?? app?.MainPage;
            return page != null && page.SendBackButtonPressed();
        }

        public static Task<string> ShowAlert(string title, string message, params string[] buttons)
        {
            var overlay = new Overlay
            {
                Title = title,
                Message = message,
                Buttons = (buttons ?? new string[0]).Where(b => b != null).ToArray(),
                Answer = new TaskCompletionSource<string>()
            };
            lock (Overlays)
            {
                Overlays.Add(overlay);
            }
            return overlay.Answer.Task;
        }

        public static void ShowOverlay(View view, Action onBack)
        {
            lock (Overlays)
            {
                Overlays.Add(new Overlay { View = view, OnBack = onBack });
            }
        }

        public static void CloseOverlay(View view)
        {
            lock (Overlays)
            {
                Overlays.RemoveAll(o => o.View == view);
            }
        }

        public static void Notice(string line)
        {
            lock (Notices)
            {
                Notices.Add(line);
            }
        }

        private static void Close(Overlay overlay)
        {
            lock (Overlays)
            {
                Overlays.Remove(overlay);
            }
        }

        // The app may change a list on another thread while the screen is read: read again.
        private static Screen BuildSafely()
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return Build();
                }
                catch (InvalidOperationException) when (attempt < 3)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        private static Screen Build()
        {
            var frame = new Screen();
            var app = Application.Current;
            var page = app?.ModalPages.LastOrDefault() ?? app?.MainPage;
            if (page == null)
            {
                frame.Line(0, "(no page)");
            }
            else
            {
                RenderPage(frame, page, 0);
            }
            List<Overlay> overlays;
            lock (Overlays)
            {
                overlays = Overlays.ToList();
            }
            var blocks = new List<string>();
            var pageTargets = frame.Targets.ToList();
            frame.Targets.Clear();
            for (var i = overlays.Count - 1; i >= 0; i--)
            {
                var overlay = overlays[i];
                var start = frame.Targets.Count;
                var block = new Screen();
                if (overlay.Answer != null)
                {
                    block.Line(0, $"--- {overlay.Title} ---");
                    foreach (var line in (overlay.Message ?? "").Split('\n').Where(l => l.Trim().Length > 0))
                    {
                        block.Line(1, line.Trim());
                    }
                    block.Line(1, string.Join("  ", overlay.Buttons.Select(b => "[" + b + "]")));
                    foreach (var button in overlay.Buttons)
                    {
                        var answer = button;
                        block.Targets.Add(new Target
                        {
                            Text = button,
                            Action = () =>
                            {
                                Close(overlay);
                                overlay.Answer.TrySetResult(answer);
                            }
                        });
                    }
                }
                else
                {
                    block.Line(0, "--- dialog ---");
                    Walk(block, overlay.View, 1);
                }
                foreach (var element in block.Shown)
                {
                    frame.Shown.Add(element);
                }
                frame.ThresholdViews.AddRange(block.ThresholdViews);
                frame.Targets.AddRange(block.Targets);
                if (i == overlays.Count - 1)
                {
                    frame.OverlayTargets = frame.Targets.Count;
                }
                blocks.Insert(0, block.Output.ToString());
            }
            foreach (var block in blocks)
            {
                frame.Output.Append(block);
            }
            frame.Targets.AddRange(pageTargets);
            return frame;
        }

        private static void RenderPage(Screen frame, Page page, int indent)
        {
            frame.Shown.Add(page);
            switch (page)
            {
                case NavigationPage navigation:
                    var current = navigation.CurrentPage;
                    if (current == null)
                    {
                        return;
                    }
                    if (NavigationPage.GetHasNavigationBar(current))
                    {
                        var back = navigation.Stack.Count > 1 && NavigationPage.GetHasBackButton(current) ? "< " : "";
                        frame.Line(indent, $"== {back}{current.Title} ==");
                        var titleView = NavigationPage.GetTitleView(current);
                        if (titleView != null)
                        {
                            Walk(frame, titleView, indent + 1);
                        }
                    }
                    RenderPage(frame, current, indent);
                    break;
                case TabbedPage tabs:
                    var titles = tabs.Children.Select(p => p == tabs.CurrentPage ? "*" + p.Title + "*" : p.Title);
                    frame.Line(indent, "Tabs: " + string.Join(" | ", titles));
                    foreach (var child in tabs.Children)
                    {
                        var tab = child;
                        if (!string.IsNullOrEmpty(tab.Title))
                        {
                            frame.Targets.Add(new Target { Text = tab.Title, Action = () => tabs.CurrentPage = tab });
                        }
                    }
                    if (tabs.CurrentPage != null)
                    {
                        RenderPage(frame, tabs.CurrentPage, indent);
                    }
                    break;
                default:
                    foreach (var child in page.ShownChildren)
                    {
                        Walk(frame, child, indent);
                    }
                    break;
            }
        }

        private static void Walk(Screen frame, Element element, int indent)
        {
            var visual = element as VisualElement;
            if (visual != null && !visual.IsVisible)
            {
                return;
            }
            if (element is Page page)
            {
                RenderPage(frame, page, indent);
                return;
            }
            frame.Shown.Add(element);
            if (visual?.Opacity <= 0)
            {
                var quiet = new Screen();
                foreach (var child in element.ShownChildren)
                {
                    Walk(quiet, child, indent);
                }
                foreach (var shown in quiet.Shown)
                {
                    frame.Shown.Add(shown);
                }
                return;
            }
            var text = Describe(element, out var tapText);
            if (text != null)
            {
                frame.Line(indent, text);
                if (!string.IsNullOrEmpty(tapText))
                {
                    frame.Targets.Add(new Target { Element = element, Text = tapText });
                }
            }
            if (element is ItemsView items)
            {
                WalkItems(frame, items, indent);
                return;
            }
            var bullets = BindableLayout.IsItemsLayout(element);
            foreach (var child in element.ShownChildren)
            {
                frame.Bullet |= bullets;
                Walk(frame, child, bullets ? indent + 1 : indent);
                frame.Bullet &= !bullets;
            }
        }

        private static void WalkItems(Screen frame, ItemsView items, int indent)
        {
            var realized = items.Realized.ToList();
            foreach (var (view, kind) in realized)
            {
                var bullet = kind == RealizedKind.Item;
                frame.Bullet |= bullet;
                Walk(frame, view, bullet && items.Grouped ? indent + 2 : indent + 1);
                frame.Bullet &= !bullet;
            }
            if (items.RemainingItemsThreshold >= 0 && items.ItemCount > 0 && items.ThresholdFiredAt != items.ItemCount)
            {
                items.ThresholdFiredAt = items.ItemCount;
                frame.ThresholdViews.Add(items);
            }
        }

        // The line an element shows, and the text a tap can name.
        private static string Describe(Element element, out string tapText)
        {
            tapText = null;
            switch (element)
            {
                case Label label:
                    var text = label.Text;
                    // The HTML is only turned into plain text by dropping tags (a <br> becomes a
                    // space), where a platform renders the markup.
                    if (label.TextType == TextType.Html && text != null)
                    {
                        text = Regex.Replace(Regex.Replace(text, "<br ?/?>", " "), "<[^>]+>", "");
                    }
                    text = text?.Replace("\r", "").Replace('\n', ' ').Trim();
                    tapText = text;
                    return string.IsNullOrEmpty(text) ? null : text;
                case Button button:
                    var caption = string.IsNullOrEmpty(button.Text) ? ImageName(button.ImageSource) : button.Text;
                    tapText = caption;
                    return string.IsNullOrEmpty(caption) ? null : "[" + caption + "]" + (button.CanExecute ? "" : " (disabled)");
                case ImageButton imageButton:
                    tapText = ImageName(imageButton.Source) ?? "";
                    return "[<img " + tapText + ">]" + (imageButton.CanExecute ? "" : " (disabled)");
                case Image image:
                    tapText = ImageName(image.Source);
                    return tapText == null ? null : "<img " + tapText + ">";
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "(loading…)" : null;
                case Picker picker:
                    tapText = picker.Title + ":";
                    return $"[{picker.Title}: {picker.SelectedItem} ▾]";
                case IndicatorView dots:
                    // The first dot is always the filled one, whatever the current position;
                    // Xamarin.Forms's IndicatorView fills the dot at its Position.
                    return dots.Count > 1 ? string.Concat(Enumerable.Range(0, dots.Count).Select(i => i == 0 ? "●" : "○")) : null;
                case TableSectionBase section when !(section is TableRoot):
                    return string.IsNullOrEmpty(section.Title) ? null : section.Title + ":";
                case TextCell cell:
                    tapText = cell.Text;
                    return string.IsNullOrEmpty(cell.Text) ? null : "> " + cell.Text;
                case View view when !(view is Layout) && !(view is ItemsView) && !view.ShownChildren.Any()
                    && view.GetType().Assembly != typeof(View).Assembly:
                    var source = view.GetType().GetProperty("Source", BindingFlags.Public | BindingFlags.Instance);
                    if (source != null && typeof(ImageSource).IsAssignableFrom(source.PropertyType))
                    {
                        tapText = ImageName((ImageSource)source.GetValue(view));
                        return tapText == null ? null : "<img " + tapText + ">";
                    }
                    return "{" + view.GetType().Name + "}";
                default:
                    return null;
            }
        }

        private static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return string.IsNullOrEmpty(file.File) ? null : file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case null: return null;
                default: return source.ToString();
            }
        }

        // From the tapped element up to its page: the nearest thing that handles a tap.
        private static bool FireFrom(Element element)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e.Parent is AbsoluteLayout absolute && e is View view)
                {
                    var children = absolute.Children;
                    for (var i = children.Count - 1; i > children.IndexOf(view); i--)
                    {
                        var cover = children[i];
                        if (cover.IsVisible && !cover.InputTransparent && AbsoluteLayout.CoversAll(cover) && Handle(cover))
                        {
                            return true;
                        }
                    }
                }
                if (Handle(e))
                {
                    return true;
                }
                // A view that takes no tap lets it through to a Button beneath it in its Grid cell (TV focus areas under their labels).
                if (e.Parent is Grid grid && e is View shown)
                {
                    var beneath = grid.Children.Take(grid.Children.IndexOf(shown)).Reverse().OfType<Button>()
                        .FirstOrDefault(b => b.IsVisible && !b.InputTransparent
                            && Grid.GetRow(b) == Grid.GetRow(shown) && Grid.GetColumn(b) == Grid.GetColumn(shown));
                    if (beneath != null && Handle(beneath))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool Handle(Element e)
        {
            if (e is VisualElement visual && !visual.IsEnabled && !(e is CommandView))
            {
                return false;
            }
            switch (e)
            {
                case CommandView command when command.HasHandler:
                    if (!command.CanExecute)
                    {
                        return false;
                    }
                    command.SendClicked();
                    return true;
                case Cell cell:
                    cell.OnTapped();
                    return true;
                case Picker picker:
                    OpenPicker(picker);
                    return true;
            }
            foreach (var handler in TapHandlers.ToList())
            {
                if (handler(e))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The picker here shows its choices as an alert whose buttons are the items of ItemsSource
        /// turned into strings by ToString. It ignores the Picker's Items list and its
        /// ItemDisplayBinding, which Xamarin.Forms uses for the native picker. Cancelling with Back
        /// gives null, so the selection is left as it was. If two items give the same text, IndexOf
        /// picks the first of them.
        /// </summary>
        private static async void OpenPicker(Picker picker)
        {
            var items = picker.ItemsSource?.Cast<object>().Select(i => i?.ToString()).ToList() ?? new List<string>();
            var answer = await ShowAlert(picker.Title, null, items.ToArray());
            if (answer != null)
            {
                picker.SetValueFromRenderer(Picker.SelectedIndexProperty, items.IndexOf(answer));
            }
        }
    }
}

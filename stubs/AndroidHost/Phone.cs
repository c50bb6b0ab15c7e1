// Stand-in for the phone itself: its data folder, the running activity and app, what Android's
// Forms platform does around pages (platform-enabling them, Appearing/Disappearing, alert dialogs),
// and a user's fingers (tap, type, pick, tick, tabs, back, answering alerts). Used by the text
// screen (TextScreen) and by tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    /// <summary>An alert (DisplayAlert) or action sheet (DisplayActionSheet) the app showed.</summary>
    public sealed class Alert
    {
        public bool IsActionSheet { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        /// <summary>The buttons in the order shown (alert: accept, cancel; sheet: buttons, destruction, cancel).</summary>
        public IReadOnlyList<string> Buttons { get; internal set; }
        public bool IsAnswered { get; internal set; }
        /// <summary>The button pressed (null when dismissed without one).</summary>
        public string Answer { get; internal set; }
        internal AlertArguments AlertArgs;
        internal ActionSheetArguments SheetArgs;

        public override string ToString() =>
            (IsActionSheet ? "action sheet" : "alert") + $" \"{Title}\"" + (string.IsNullOrEmpty(Message) ? "" : $": {Message}") +
            " " + string.Join(" ", Buttons.Select(b => "[" + b + "]")) + (IsAnswered ? $" -> {Answer ?? "(dismissed)"}" : "");
    }

    public static class Phone
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object subscriber = new object();
        static List<Page> shownChain = new List<Page>();
        static VisualElement focused;
        static readonly HashSet<VisualElement> focusHooked = new HashSet<VisualElement>();

        /// <summary>The phone's main thread (see MainLoop); a new one for each Start and Launch.</summary>
        public static MainLoop Loop { get; private set; }
        /// <summary>The device's data folder; HOME points here, so the personal folder is its Documents.</summary>
        public static string DataDirectory { get; private set; }
        /// <summary>false (tests' default): unanswered alerts are cancelled by the user; true (text screen): they wait.</summary>
        public static bool Interactive { get; set; }
        public static FormsAppCompatActivity Activity { get; private set; }
        public static Application App => Application.Current;
        /// <summary>Every alert and action sheet shown since Start, with its answer.</summary>
        public static List<Alert> Alerts { get; } = new List<Alert>();
        /// <summary>Answers (button texts) for the next alerts, in order; filled by the caller.</summary>
        public static Queue<string> Answers { get; } = new Queue<string>();
        /// <summary>Exceptions the app threw on the main loop (the phone logs them and goes on).</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static IReadOnlyList<Alert> PendingAlerts => Alerts.Where(a => !a.IsAnswered).ToList();
        public static Action<string> Output { get; set; } = Console.WriteLine;

        internal static void Log(string line) => Output?.Invoke(line);

        // ---------------------------------------------------------------- device lifecycle

        /// <summary>Turns on a fresh device whose data folder is dataDirectory (created with its Documents).</summary>
        public static void Start(string dataDirectory)
        {
            DataDirectory = Path.GetFullPath(dataDirectory);
            Directory.CreateDirectory(Path.Combine(DataDirectory, "Documents"));
            Environment.SetEnvironmentVariable("HOME", DataDirectory);
            Interactive = false;
            Alerts.Clear();
            Answers.Clear();
            Errors.Clear();
            PhoneDeserializer.Stored = new Dictionary<string, object>();
            Reset(new MainLoop());
        }

        /// <summary>Starts the activity as Android would (a new app process: statics of Forms reset):
        /// OnCreate on the main loop, then the app's start, then pumps until idle.</summary>
        public static void Launch(FormsAppCompatActivity activity)
        {
            if (DataDirectory == null) throw new InvalidOperationException("Call Phone.Start(dataDirectory) before Phone.Launch.");
            Reset(new MainLoop(Loop.Offset));
            Activity = activity;
            int errors = Errors.Count;
            Loop.Post(_ => { activity.Create(); activity.Application?.SendStart(); }, null);
            Loop.RunUntilIdle();
            if (activity.Application == null)
                throw new InvalidOperationException($"{activity.GetType().Name}.OnCreate did not load an application.", Errors.Skip(errors).FirstOrDefault());
        }

        static void Reset(MainLoop loop)
        {
            Loop = loop;
            loop.AfterStep = Sync;
            loop.WhenIdle = AnswerNext;
            loop.WaitingForUser = () => Interactive && Answers.Count == 0 && Alerts.Any(a => !a.IsAnswered);
            loop.OnError = Report;
            Activity = null;
            Application.ClearCurrent();
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var ds = typeof(DependencyService);
            ((IList)ds.GetField("DependencyTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ((IDictionary)ds.GetField("DependencyImplementations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ds.GetField("s_initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            foreach (var a in Alerts.Where(a => !a.IsAnswered)) a.IsAnswered = true; // the old app's dialogs went with it
            shownChain = new List<Page>();
            focused = null;
            focusHooked.Clear();
            HookMessages();
        }

        internal static void EnsureLoop()
        {
            if (Loop == null) Reset(new MainLoop());
        }

        internal static void Loaded(FormsAppCompatActivity activity, Application application)
        {
            Activity = activity;
            HookMessages();
        }

        internal static void HookMessages()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert");
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, "Xamarin.ShowActionSheet");
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert", (page, args) => Show(new Alert
            {
                Title = args.Title, Message = args.Message, AlertArgs = args,
                Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, "Xamarin.ShowActionSheet", (page, args) => Show(new Alert
            {
                IsActionSheet = true, Title = args.Title, SheetArgs = args,
                Buttons = (args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToList(),
            }));
        }

        // The dialog is shown by the main thread, whichever thread asked for it.
        static void Show(Alert alert)
        {
            if (Loop.IsMainThread) Alerts.Add(alert);
            else Loop.Post(_ => Alerts.Add(alert), null);
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            var frames = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("at ")).Take(5);
            Log($"!! app exception {e.GetType().FullName}: {e.Message}" + string.Concat(frames.Select(f => "\n!!   " + f.Trim())));
        }

        // ---------------------------------------------------------------- main loop shortcuts

        public static void RunUntilIdle() => Loop.RunUntilIdle();
        public static void RunUntil(Func<bool> condition, TimeSpan timeout) => Loop.RunUntil(condition, timeout);
        /// <summary>Lets time pass on the phone's clock (timers fall due), then pumps until idle.</summary>
        public static void Wait(TimeSpan time) => Loop.Advance(time);

        // ---------------------------------------------------------------- pages

        /// <summary>The page on screen: MainPage, descending into the top modal page, NavigationPage and TabbedPage.</summary>
        public static Page CurrentPage => Chain().LastOrDefault();

        /// <summary>The pages from the root (MainPage or top modal page) down to the current page.</summary>
        public static List<Page> Chain()
        {
            var chain = new List<Page>();
            var app = App;
            if (app == null) return chain;
            var page = ModalStack(app).LastOrDefault() ?? app.MainPage;
            while (page != null && !chain.Contains(page))
            {
                chain.Add(page);
                page = page is NavigationPage np ? np.CurrentPage
                    : page is MultiPage<Page> mp ? mp.CurrentPage ?? mp.Children.FirstOrDefault()
                    : page is FlyoutPage fp ? fp.Detail
                    : null;
            }
            return chain;
        }

        static IReadOnlyList<Page> ModalStack(Application app) => app.NavigationProxy?.ModalStack ?? new List<Page>();

        static IEnumerable<Page> AllPages(Application app)
        {
            var seen = new HashSet<Page>();
            var stack = new Stack<Page>(new[] { app.MainPage }.Concat(ModalStack(app)).Where(p => p != null).Reverse());
            while (stack.Count > 0)
            {
                var page = stack.Pop();
                if (!seen.Add(page)) continue;
                yield return page;
                foreach (var child in page.LogicalChildren.OfType<Page>().Reverse()) stack.Push(child);
            }
        }

        /// <summary>After every step of the main loop: what Android's platform would have done by now.
        /// Pages that are part of the app get IsPlatformEnabled (alerts can show); the pages that
        /// stopped being on screen get Disappearing, those that came on screen get Appearing.</summary>
        static void Sync()
        {
            var app = App;
            if (app == null) return;
            foreach (var page in AllPages(app).ToList())
                if (!page.IsPlatformEnabled) Safely(() => page.IsPlatformEnabled = true);
            var chain = Chain();
            if (chain.SequenceEqual(shownChain)) return;
            var old = shownChain;
            shownChain = chain;
            foreach (var page in Enumerable.Reverse(old).Where(p => !chain.Contains(p))) Safely(page.SendDisappearing);
            foreach (var page in chain.Where(p => !old.Contains(p)))
            {
                foreach (var picker in Walk(page, false).OfType<Picker>()) HookFocus(picker);
                Safely(page.SendAppearing);
            }
        }

        static void Safely(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        // ---------------------------------------------------------------- alerts

        /// <summary>When the app is otherwise idle: the user answers the oldest open alert with the next
        /// queued answer, or (auto mode) as one who reads and cancels.</summary>
        static bool AnswerNext()
        {
            var alert = Alerts.FirstOrDefault(a => !a.IsAnswered);
            if (alert == null) return false;
            if (Answers.Count > 0) Resolve(alert, Answers.Dequeue());
            else if (!Interactive) Resolve(alert, null);
            else return false;
            return true;
        }

        /// <summary>Which button of the alert the text names (null text: cancel / dismiss).</summary>
        static string ButtonOf(Alert alert, string text)
        {
            if (text == null) return alert.IsActionSheet ? alert.SheetArgs.Cancel : alert.AlertArgs.Cancel ?? alert.AlertArgs.Accept;
            var button = alert.Buttons.FirstOrDefault(b => b == text) ?? alert.Buttons.FirstOrDefault(b => string.Equals(b.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase));
            if (button == null)
                throw new InvalidOperationException($"The {(alert.IsActionSheet ? "action sheet" : "alert")} \"{alert.Title}\" has no button \"{text}\"; its buttons: " +
                    string.Join(", ", alert.Buttons.Select(b => "\"" + b + "\"")));
            return button;
        }

        static void Resolve(Alert alert, string text)
        {
            var button = ButtonOf(alert, text);
            alert.IsAnswered = true;
            alert.Answer = button;
            if (alert.IsActionSheet) alert.SheetArgs.SetResult(button);
            else alert.AlertArgs.SetResult(button != null && button == alert.AlertArgs.Accept);
        }

        /// <summary>Presses the button of the open alert (the oldest), or queues the answer for the next one.</summary>
        public static void Answer(string button)
        {
            var alert = Alerts.FirstOrDefault(a => !a.IsAnswered);
            if (alert == null) { Answers.Enqueue(button); return; }
            ButtonOf(alert, button);
            Loop.Post(_ => Resolve(alert, button), null);
            Loop.RunUntilIdle();
        }

        // ---------------------------------------------------------------- finding views

        /// <summary>The view (or toolbar item, cell) that target names: a field name (x:Name or a field of
        /// the current page or a page containing it, even if hidden), else visible text.</summary>
        public static object Find(string target) => Resolve(target, _ => true, "view");

        public static T Find<T>(string target) where T : class =>
            Find(target) as T ?? throw new InvalidOperationException($"\"{target}\" is not a {typeof(T).Name}.");

        static object ByName(string name)
        {
            var chain = Chain();
            chain.Reverse();
            foreach (var page in chain)
                for (var type = page.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
                    if (type.GetField(name, InstanceFields)?.GetValue(page) is BindableObject found) return found;
            foreach (var page in chain)
            {
                try { if (page.FindByName(name) is BindableObject found) return found; }
                catch (InvalidOperationException) { } // a page without a name scope (not from XAML)
            }
            return null;
        }

        static Dictionary<object, string> Names()
        {
            var names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
            foreach (var page in Enumerable.Reverse(Chain()))
                for (var type = page.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
                    foreach (var field in type.GetFields(InstanceFields))
                        if (typeof(BindableObject).IsAssignableFrom(field.FieldType) && field.GetValue(page) is BindableObject value && !names.ContainsKey(value))
                            names[value] = field.Name;
            return names;
        }

        /// <summary>A piece of visible text on screen and what it belongs to.</summary>
        sealed class Hit { public object Target; public string Text; }

        static IEnumerable<Hit> Texts()
        {
            var chain = Chain();
            foreach (var item in chain.SelectMany(p => p.ToolbarItems))
                yield return new Hit { Target = item, Text = item.Text };
            var leaf = chain.LastOrDefault();
            if (leaf == null) yield break;
            foreach (var e in TitleViews(chain).SelectMany(v => Walk(v, true)).Concat(Walk(leaf, true)))
            {
                switch (e)
                {
                    case Label l:
                        yield return new Hit { Target = l, Text = LabelText(l) };
                        if (l.FormattedText != null)
                            foreach (var span in l.FormattedText.Spans) yield return new Hit { Target = span, Text = span.Text };
                        break;
                    case Button b: yield return new Hit { Target = b, Text = b.Text }; break;
                    case InputView i: yield return new Hit { Target = i, Text = (i as Entry)?.Placeholder ?? (i as Editor)?.Placeholder ?? (i as SearchBar)?.Placeholder }; break;
                    case Picker p: yield return new Hit { Target = p, Text = p.Title }; break;
                    case RadioButton r: yield return new Hit { Target = r, Text = r.Content as string }; break;
                    case TextCell c:
                        yield return new Hit { Target = c, Text = c.Text };
                        yield return new Hit { Target = c, Text = c.Detail };
                        break;
                }
            }
        }

        /// <summary>The title bar views shown: those of the pages that navigation pages show.</summary>
        static IEnumerable<View> TitleViews(List<Page> chain) =>
            chain.Where((p, i) => i > 0 && chain[i - 1] is NavigationPage).Select(NavigationPage.GetTitleView).Where(v => v != null);

        static object Resolve(string target, Func<object, bool> fits, string what, Func<object, bool> prefer = null)
        {
            if (string.IsNullOrWhiteSpace(target)) throw new ArgumentException("No target given.");
            if (App == null) throw new InvalidOperationException("No app is running on the phone.");
            var named = ByName(target);
            if (named != null) return named;
            var hits = Texts().Where(h => !string.IsNullOrWhiteSpace(h.Text) && fits(h.Target)).ToList();
            var t = target.Trim();
            // Exact text first, then ignoring case, then containing it; in each, what prefer likes first.
            foreach (var match in new Func<Hit, bool>[] {
                h => h.Text.Trim() == t,
                h => string.Equals(h.Text.Trim(), t, StringComparison.OrdinalIgnoreCase),
                h => h.Text.IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0 })
            {
                var hit = hits.Where(match).OrderBy(h => prefer == null || prefer(h.Target) ? 0 : 1).FirstOrDefault();
                if (hit != null) return hit.Target;
            }
            throw new InvalidOperationException($"No {what} \"{target}\" on {DescribeState()}");
        }

        internal static string DescribeState()
        {
            var page = CurrentPage;
            var pending = PendingAlerts;
            return (page == null ? "(no page)" : $"{page.GetType().Name} \"{page.Title}\"") +
                (pending.Count > 0 ? "; waiting: " + string.Join("; ", pending) : "");
        }

        /// <summary>The element's children as the walk sees them: ListView rows are its templated cells.</summary>
        static IEnumerable<Element> Children(Element e)
        {
            return e is ListView lv ? e.LogicalChildren.Where(c => !(c is Cell)).Concat(Rows(lv)) : e.LogicalChildren;
        }

        static IEnumerable<Cell> Rows(ListView lv) => ((ITemplatedItemsView<Cell>)lv).TemplatedItems;

        static IEnumerable<Element> Walk(Element root, bool visibleOnly)
        {
            if (visibleOnly && root is VisualElement v && !v.IsVisible) yield break;
            yield return root;
            foreach (var child in Children(root).ToList())
                foreach (var e in Walk(child, visibleOnly)) yield return e;
        }

        static bool IsShown(Element e)
        {
            for (; e != null && !(e is Page); e = e.Parent)
                if (e is VisualElement v && !v.IsVisible) return false;
            return true;
        }

        static bool IsEnabled(Element e)
        {
            for (; e != null && !(e is Page); e = e.Parent)
                if (e is VisualElement v && !v.IsEnabled) return false;
            return true;
        }

        static string LabelText(Label l) =>
            l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;

        static TapGestureRecognizer TapOf(GestureElement e) => e.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
        static TapGestureRecognizer TapOf(View v) => v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        /// <summary>Whether tapping it does something (a button, a tappable view or span, a row...).</summary>
        static bool Actionable(object o) =>
            o is ToolbarItem || o is Button || o is RadioButton || o is CheckBox || o is Switch || (o is Span s && TapOf(s) != null) ||
            (o is Element e && (Tappable(e) || AncestorCell(e) != null));

        static Cell AncestorCell(Element e)
        {
            for (; e != null && !(e is Page); e = e.Parent)
                if (e is Cell c) return c;
            return null;
        }

        // ---------------------------------------------------------------- a user's fingers

        /// <summary>Runs what the user does on the main loop, then pumps until idle.</summary>
        static void Act(string what, Action action)
        {
            var pending = Alerts.FirstOrDefault(a => !a.IsAnswered);
            if (pending != null) throw new InvalidOperationException($"Cannot {what}: an alert waits for an answer: {pending}");
            Loop.Post(_ => action(), null);
            Loop.RunUntilIdle();
        }

        static void Usable(object view, string target, bool mustBeShown)
        {
            if (view is Element e)
            {
                if (mustBeShown && !IsShown(e)) throw new InvalidOperationException($"\"{target}\" ({e.GetType().Name}) is not visible.");
                if (!IsEnabled(e)) throw new InvalidOperationException($"\"{target}\" ({e.GetType().Name}) is disabled.");
                if (e is InputView i && i.IsReadOnly) throw new InvalidOperationException($"\"{target}\" ({e.GetType().Name}) is read-only.");
            }
        }

        /// <summary>Gives the input focus to the view (Focused event), as a touch on it does; the view
        /// that had it loses it. Unfocus()/Focus() by the app work on views focused this way.</summary>
        static void FocusOn(VisualElement view)
        {
            if (focused != null && focused != view) SetFocus(focused, false);
            HookFocus(view);
            SetFocus(view, true);
        }

        /// <summary>Focus()/Unfocus() by the app reach the view; a picker's Focus() opens its dialog, as
        /// Android's picker renderer does even for a disabled picker (Pick then works on it).</summary>
        static void HookFocus(VisualElement view)
        {
            if (focusHooked.Add(view))
                view.FocusChangeRequested += (s, args) => { SetFocus(view, args.Focus); args.Result = true; };
        }

        static void SetFocus(VisualElement view, bool on)
        {
            if (on) focused = view;
            else if (focused == view) focused = null;
            if (view.IsFocused != on) view.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, on);
        }

        /// <summary>Taps a button, a tappable view (its own or an ancestor's TapGestureRecognizer, a
        /// tappable span), a toolbar item, a list row, a check box/radio button/switch, or an input (focus).</summary>
        public static void Tap(string target)
        {
            var found = Resolve(target, _ => true, "view", Actionable);
            if (found is ToolbarItem item)
            {
                if (!item.IsEnabled) throw new InvalidOperationException($"Toolbar item \"{item.Text}\" is disabled.");
                Act("tap " + target, () => ((IMenuItemController)item).Activate());
                return;
            }
            if (found is Span span)
            {
                var label = Walk(CurrentPage, true).OfType<Label>().FirstOrDefault(l => l.FormattedText?.Spans.Contains(span) == true);
                var spanTap = TapOf(span);
                if (label != null && spanTap != null)
                {
                    Usable(label, target, true);
                    Act("tap " + target, () => spanTap.SendTapped(label));
                    return;
                }
                found = label ?? throw new InvalidOperationException($"The text \"{target}\" is not in a label on screen.");
            }
            Usable(found, target, true);
            Action action = null;
            switch (found)
            {
                case Button b: action = b.SendClicked; break;
                case RadioButton r: action = () => r.IsChecked = true; break;
                case CheckBox c: action = () => c.IsChecked = !c.IsChecked; break;
                case Switch s: action = () => s.IsToggled = !s.IsToggled; break;
                case InputView _:
                case Picker _:
                case DatePicker _:
                case TimePicker _: action = () => FocusOn((VisualElement)found); break;
                case ListView _: throw new InvalidOperationException($"\"{target}\" is a list: tap one of its rows by its text.");
            }
            for (var e = found as Element; action == null && e != null && !(e is Page); e = e.Parent)
            {
                if (e is View v && TapOf(v) is TapGestureRecognizer tap) action = () => tap.SendTapped(v);
                else if (e is Cell cell && cell.Parent is ListView lv)
                {
                    var index = Rows(lv).ToList().IndexOf(cell);
                    if (!lv.IsEnabled) throw new InvalidOperationException($"The list holding \"{target}\" is disabled.");
                    action = () => lv.NotifyRowTapped(index, cell);
                }
            }
            if (action == null) throw new InvalidOperationException($"\"{target}\" ({found.GetType().Name}) does nothing when tapped.");
            Act("tap " + target, action);
        }

        /// <summary>Types text into an Entry/Editor/SearchBar (focus, then its Text; MaxLength applies).</summary>
        public static void Type(string target, string text)
        {
            var input = Resolve(target, o => o is InputView, "text box") as InputView
                ?? throw new InvalidOperationException($"\"{target}\" is not a text box.");
            Usable(input, target, false);
            text = text ?? "";
            if (input.MaxLength >= 0 && text.Length > input.MaxLength) text = text.Substring(0, input.MaxLength);
            Act($"type into {target}", () => { FocusOn(input); input.Text = text; });
        }

        /// <summary>Picks the item whose shown text (ItemDisplayBinding applied) is itemText.</summary>
        public static void Pick(string target, string itemText)
        {
            var picker = Resolve(target, o => o is Picker, "picker") as Picker
                ?? throw new InvalidOperationException($"\"{target}\" is not a picker.");
            if (!picker.IsFocused) Usable(picker, target, false);
            var items = picker.Items.ToList();
            var index = items.FindIndex(i => i == itemText);
            if (index < 0) index = items.FindIndex(i => string.Equals(i?.Trim(), itemText?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw new InvalidOperationException($"Picker \"{target}\" has no item \"{itemText}\"; its items: " +
                    string.Join(", ", items.Take(30).Select(i => "\"" + i + "\"")) + (items.Count > 30 ? ", ..." : ""));
            Act("pick in " + target, () => { FocusOn(picker); picker.SelectedIndex = index; SetFocus(picker, false); });
        }

        /// <summary>Picks a date in a DatePicker (its dialog: focus, date, unfocus).</summary>
        public static void PickDate(string target, DateTime date)
        {
            var picker = Resolve(target, o => o is DatePicker, "date picker") as DatePicker
                ?? throw new InvalidOperationException($"\"{target}\" is not a date picker.");
            Usable(picker, target, false);
            if (date.Date < picker.MinimumDate || date.Date > picker.MaximumDate)
                throw new InvalidOperationException($"{Day(date)} is outside {Day(picker.MinimumDate)}..{Day(picker.MaximumDate)} of \"{target}\".");
            Act("pick a date in " + target, () => { FocusOn(picker); picker.Date = date.Date; SetFocus(picker, false); });
        }

        /// <summary>Checks or unchecks a CheckBox, RadioButton or Switch.</summary>
        public static void Tick(string target, bool on)
        {
            var box = Resolve(target, o => o is CheckBox || o is RadioButton || o is Switch, "check box") as VisualElement;
            Usable(box, target, false);
            switch (box)
            {
                case CheckBox c: Act("tick " + target, () => c.IsChecked = on); break;
                case RadioButton r: Act("tick " + target, () => r.IsChecked = on); break;
                case Switch s: Act("tick " + target, () => s.IsToggled = on); break;
                default: throw new InvalidOperationException($"\"{target}\" is not a check box, radio button or switch.");
            }
        }

        /// <summary>Selects the tab with this title in the (innermost) TabbedPage on screen.</summary>
        public static void SelectTab(string title)
        {
            var tabs = Chain().OfType<TabbedPage>().LastOrDefault() ?? throw new InvalidOperationException("No tabs on " + DescribeState());
            var page = tabs.Children.FirstOrDefault(p => p.Title == title)
                ?? tabs.Children.FirstOrDefault(p => string.Equals(p.Title?.Trim(), title?.Trim(), StringComparison.OrdinalIgnoreCase))
                ?? throw new InvalidOperationException($"No tab \"{title}\"; tabs: " + string.Join(", ", tabs.Children.Select(p => "\"" + p.Title + "\"")));
            Act("select tab " + title, () => tabs.CurrentPage = page);
        }

        /// <summary>Android's back button: dismisses an open alert, else the top modal page or the
        /// navigation page's top page handle it (OnBackButtonPressed, then pop).</summary>
        public static void Back()
        {
            var alert = Alerts.FirstOrDefault(a => !a.IsAnswered);
            if (alert != null)
            {
                Loop.Post(_ => Resolve(alert, null), null);
                Loop.RunUntilIdle();
                return;
            }
            var app = App ?? throw new InvalidOperationException("No app is running on the phone.");
            Act("go back", () =>
            {
                var modal = ModalStack(app).LastOrDefault();
                if (modal != null) { if (!modal.SendBackButtonPressed()) app.MainPage.Navigation.PopModalAsync(); }
                else if (app.MainPage?.SendBackButtonPressed() != true) Log("[phone] back on the first page: Android would close the app");
            });
        }

        // ---------------------------------------------------------------- the screen as text

        /// <summary>The current screen as text: title, tabs, toolbar, the visible views in order, open alerts.</summary>
        public static string Render()
        {
            var chain = Chain();
            if (chain.Count == 0) return "(no app on screen)\n";
            var names = Names();
            var lines = new List<string>();
            var leaf = chain.Last();
            var title = Enumerable.Reverse(chain).Select(p => p.Title).FirstOrDefault(t => !string.IsNullOrEmpty(t));
            lines.Add(title == null ? $"== ({leaf.GetType().Name}) ==" : $"== {title} ({leaf.GetType().Name}) ==");
            foreach (var tabs in chain.OfType<TabbedPage>())
                lines.Add("tabs: " + string.Join(" | ", tabs.Children.Select(p => p == tabs.CurrentPage ? "[" + p.Title + "]" : p.Title)));
            var toolbar = chain.SelectMany(p => p.ToolbarItems).ToList();
            if (toolbar.Count > 0)
                lines.Add("toolbar: " + string.Join(" ", toolbar.Select(t => (names.TryGetValue(t, out var n) ? "[" + n + "] " : "") +
                    "<" + (string.IsNullOrEmpty(t.Text) ? (t.IconImageSource as FileImageSource)?.File : t.Text) + ">" + (t.IsEnabled ? "" : " (disabled)"))));
            foreach (var view in TitleViews(chain)) RenderTree(view, names, lines);
            RenderTree(leaf, names, lines);
            foreach (var alert in PendingAlerts)
            {
                lines.Add($"-- {(alert.IsActionSheet ? "action sheet" : "alert")}: {alert.Title} --");
                if (!string.IsNullOrEmpty(alert.Message)) lines.Add(alert.Message);
                lines.Add(string.Join(" ", alert.Buttons.Select(b => "[" + b + "]")));
            }
            return string.Join("\n", lines) + "\n";
        }

        static void RenderTree(Element e, Dictionary<object, string> names, List<string> lines)
        {
            if (e is VisualElement v && !v.IsVisible) return;
            var line = Line(e, names);
            if (line != null) lines.Add(line);
            if (e is ListView lv)
            {
                int n = 0;
                foreach (var cell in Rows(lv)) lines.Add($"  {++n}. {RowText(cell)}");
                foreach (var child in e.LogicalChildren.Where(c => !(c is Cell))) RenderTree(child, names, lines);
                return;
            }
            foreach (var child in Children(e)) RenderTree(child, names, lines);
        }

        static string RowText(Cell cell)
        {
            switch (cell)
            {
                case TextCell t: return string.Join(" | ", new[] { t.Text, t.Detail }.Where(s => !string.IsNullOrEmpty(s)));
                case SwitchCell s: return $"{s.Text} [{(s.On ? "on" : "off")}]";
                case EntryCell en: return $"{en.Label} _{en.Text}_";
                case ViewCell vc when vc.View != null:
                    var parts = new List<string>();
                    foreach (var child in Walk(vc.View, true)) { var l = Line(child, null); if (l != null) parts.Add(l); }
                    return string.Join(" | ", parts);
                default: return cell.BindingContext?.ToString() ?? "";
            }
        }

        static bool Tappable(Element e)
        {
            for (; e != null && !(e is Page) && !(e is Cell); e = e.Parent)
                if (e is View v && TapOf(v) != null) return true;
            return false;
        }

        static string Line(Element e, Dictionary<object, string> names)
        {
            string name = names != null && names.TryGetValue(e, out var n) ? "[" + n + "] " : "";
            string off = e is VisualElement ve && !ve.IsEnabled ? " (disabled)" : "";
            switch (e)
            {
                case Label l:
                    string text;
                    if (l.FormattedText != null)
                        text = string.Concat(l.FormattedText.Spans.Select(s => TapOf(s) != null ? "<" + s.Text + ">" : s.Text));
                    else text = l.Text;
                    if (string.IsNullOrWhiteSpace(text)) return null;
                    return name + (Tappable(l) ? "<" + text + ">" : text);
                case Button b: return $"{name}<{b.Text}>{off}";
                case Entry en: return $"{name}{Field(en.Text, en.IsPassword)} ({en.Placeholder}){off}{(en.IsReadOnly ? " (read-only)" : "")}";
                case Editor ed: return $"{name}{Field(ed.Text, false)} ({ed.Placeholder}){off}";
                case SearchBar sb: return $"{name}search {Field(sb.Text, false)} ({sb.Placeholder}){off}";
                case Picker p: return $"{name}{p.Title}: [{(p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "---")} v]{off}";
                case DatePicker d: return $"{name}date [{Day(d.Date)}]{off}";
                case TimePicker t: return $"{name}time [{t.Time:hh\\:mm}]{off}";
                case CheckBox c: return $"{name}[{(c.IsChecked ? "x" : " ")}]{off}";
                case RadioButton r: return $"{name}({(r.IsChecked ? "o" : " ")}) {r.Content}{off}";
                case Switch s: return $"{name}[{(s.IsToggled ? "on" : "off")}]{off}";
                case ListView lv: return $"{name}list ({Rows(lv).Count()} rows){off}";
                case ActivityIndicator a: return a.IsRunning ? name + "(busy...)" : null;
                case WebView w: return $"{name}[web: {(w.Source as UrlWebViewSource)?.Url ?? "page"}]";
                case Image i: return Tappable(i) ? $"{name}<image {(i.Source as FileImageSource)?.File}>" : null;
                case View v when name != "" && TapOf(v) != null: return name + "<tappable>";
                default: return null;
            }
        }

        static string Day(DateTime date) => date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        static string Field(string text, bool password) =>
            string.IsNullOrEmpty(text) ? "___" : "_" + (password ? new string('*', text.Length) : text) + "_";
    }
}

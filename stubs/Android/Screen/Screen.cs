// Stand-in for the renderers of Xamarin.Forms.Platform.Android: a text console that shows the
// current page of the Xamarin.Forms application and lets a user (or a test) work it through
// commands read line by line:
//   show                print the screen again
//   tap N               tap item N (button, row, cell, tab, toolbar item, switch, checkbox,
//                       tappable view; pickers open their choice dialog; on a signature pad it
//                       draws one stroke across the pad)
//   type N text         type text into entry/editor/search bar N (date/time pickers, steppers and
//                       sliders take their value the same way)
//   pick N item         choose an item of picker N (its text, or its number counted from 1)
//   back                the phone's back button
//   sleep / resume      send the app to the background and bring it back
//   quit                end the program
// Alerts, action sheets, prompts and picker dialogs print their question; the next input line is
// the answer. All UI work runs on the thread that runs the loop (Run).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Screen
    {
        internal static readonly UiLoop Loop = new UiLoop();

        static readonly object s_OutGate = new object();
        static readonly object s_Subscriber = new object();
        static readonly Queue<Question> s_Questions = new Queue<Question>();
        static readonly ConditionalWeakTable<VisualElement, object> s_Hooked = new ConditionalWeakTable<VisualElement, object>();
        static TextWriter s_Out = Console.Out;
        static List<ScreenItem> s_Items = new List<ScreenItem>();
        static List<Page> s_Visible = new List<Page>();
        static bool s_Subscribed;
        static bool s_Quit;
        static int s_ExitCode;

        /// <summary>
        /// The popup stack shown over the page (top last); set by the start program to the popup
        /// plugin's stack.
        /// </summary>
        public static Func<IReadOnlyList<Page>> PopupSource { get; set; }

        /// <summary>
        /// Pops the top popup; used by the back button when a popup is open.
        /// </summary>
        public static Func<Task> PopPopup { get; set; }

        /// <summary>
        /// For a drawing surface (the signature pad plugin's pad), what a finger stroke across it
        /// does; null for other views. Set by the start program; `tap N` on the pad draws one stroke.
        /// </summary>
        public static Func<View, Action> PadStroke { get; set; }

        /// <summary>
        /// How long the loop waits for running async handlers before it takes the next command
        /// anyway.
        /// </summary>
        public static TimeSpan WaitLimit { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Called instead of ending the process when the app kills itself (tests set it); the
        /// loop then stops.
        /// </summary>
        public static Action ProcessEnding { get; set; }

        /// <summary>
        /// The element that has the input focus, or null.
        /// </summary>
        public static VisualElement FocusedElement { get; private set; }

        /// <summary>
        /// Creates the activity and runs its lifecycle as Android does at launch (OnCreate with no
        /// saved state, OnStart, OnResume), after making sure the app's files and cache folders exist. Call
        /// it on the UI thread, e.g. as Run's startup.
        /// </summary>
        public static TActivity Launch<TActivity>() where TActivity : global::Android.App.Activity, new()
        {
            var label = typeof(TActivity).GetCustomAttribute<global::Android.App.ActivityAttribute>()?.Label;
            Print("[Android] starting " + (label ?? typeof(TActivity).Name));
            // An installed app always has its files folder (SpecialFolder.Personal); .NET reports
            // that folder only once it exists.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            // Android gives each app its own cache folder ("cache" in its files folder), which is
            // also its temporary folder (Path.GetTempPath reads TMPDIR).
            var cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cache");
            Directory.CreateDirectory(cache);
            Environment.SetEnvironmentVariable("TMPDIR", cache);
            var activity = new TActivity();
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            return activity;
        }

        /// <summary>
        /// Launches TActivity on the calling thread and runs the screen loop until quit or the end
        /// of input. Returns the exit code (0, or 1 when the launch failed).
        /// </summary>
        public static int Run<TActivity>(TextReader input, TextWriter output) where TActivity : global::Android.App.Activity, new()
        {
            return Run(input, output, () => Launch<TActivity>());
        }

        /// <summary>
        /// Runs the screen loop on the calling thread, which becomes the UI thread: runs startup
        /// first (if given), then shows Application.Current and executes the commands read from
        /// input, printing to output. A command is taken once the app has settled: no queued UI
        /// work and no async handler still running (or WaitLimit passed), or a question waits for
        /// its answer. Returns the exit code.
        /// </summary>
        public static int Run(TextReader input, TextWriter output, Action startup = null)
        {
            s_Out = output;
            s_Quit = false;
            s_ExitCode = 0;
            s_Items = new List<ScreenItem>();
            s_Visible = new List<Page>();
            lock (s_Questions)
                s_Questions.Clear();
            Loop.Attach();
            Subscribe();

            if (startup != null)
            {
                try
                {
                    startup();
                }
                catch (Exception e)
                {
                    PrintError(e);
                    return 1;
                }
            }

            if (Application.Current != null)
                AttachApplication(Application.Current);

            bool echo = input != Console.In || Console.IsInputRedirected;
            var reader = new LineReader(input);
            var busySince = DateTime.UtcNow;
            bool printPending = true;

            while (!s_Quit)
            {
                if (Loop.RunOne(PrintError))
                    continue;

                if (UpdateVisiblePages())
                    continue;

                bool questionWaiting = PendingQuestion() != null;
                bool ready = questionWaiting || Loop.Outstanding == 0 || DateTime.UtcNow - busySince > WaitLimit;
                if (ready)
                {
                    if (printPending)
                    {
                        printPending = false;
                        if (questionWaiting)
                            PrintQuestion(false);
                        else
                            PrintScreen(Loop.Outstanding > 0);
                        // The prompt tells the user (or a program driving the screen) that the
                        // next command is read now.
                        lock (s_OutGate)
                        {
                            s_Out.Write("> ");
                            s_Out.Flush();
                        }
                    }

                    if (reader.TryTake(out var line, out var end))
                    {
                        if (end)
                            break;

                        if (echo)
                            Print(line);

                        try
                        {
                            Execute(line);
                        }
                        catch (Exception e)
                        {
                            PrintError(e);
                        }

                        printPending = true;
                        busySince = DateTime.UtcNow;
                        continue;
                    }
                }

                Loop.Wait(ready ? 200 : 20);
            }

            return s_ExitCode;
        }

        /// <summary>
        /// Writes a line to the screen's output (thread safe).
        /// </summary>
        public static void Print(string text)
        {
            lock (s_OutGate)
            {
                s_Out.WriteLine(text);
                s_Out.Flush();
            }
        }

        /// <summary>
        /// Shows a question; the next input line is passed to answer on the UI thread, which
        /// returns false when it cannot use the line (the question is then asked again).
        /// </summary>
        public static void Ask(string question, Func<string, bool> answer)
        {
            bool first;
            lock (s_Questions)
            {
                s_Questions.Enqueue(new Question(question, answer));
                first = s_Questions.Count == 1;
            }

            if (first)
                PrintQuestion(false);

            Loop.Wake();
        }

        /// <summary>
        /// The app ends its own process: prints the reason and exits (or calls ProcessEnding and
        /// stops the loop).
        /// </summary>
        internal static void EndProcess(string reason)
        {
            Print("[Android] " + reason);
            if (ProcessEnding != null)
            {
                ProcessEnding();
                s_Quit = true;
                Loop.Wake();
                return;
            }

            Environment.Exit(0);
        }

        /// <summary>
        /// Called when an activity loads the app: watches its elements for focus requests.
        /// </summary>
        internal static void AttachApplication(Application application)
        {
            application.DescendantAdded -= OnDescendantAdded;
            application.DescendantAdded += OnDescendantAdded;
            foreach (var element in application.Descendants())
                Hook(element);
        }

        static void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            Hook(e.Element);
        }

        internal static void Hook(Element element)
        {
            if (element is VisualElement visual && !s_Hooked.TryGetValue(visual, out _))
            {
                s_Hooked.Add(visual, null);
                visual.FocusChangeRequested += OnFocusChangeRequested;
                // The renderer hides a popped page while it animates out, so the page disappears
                // while it is still on the navigation stack.
                if (visual is NavigationPage navigation)
                    ((INavigationPageController)navigation).PopRequested += (sender, args) => Guarded(args.Page.SendDisappearing);
            }
        }

        // ---- focus ----

        static void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs args)
        {
            var element = (VisualElement)sender;
            if (!args.Focus)
            {
                ClearFocus(element);
                return;
            }

            if (!element.IsEnabled)
                return;

            SetFocus(element);
            args.Result = true;

            // Pickers open their dialog when they get the focus, and give it up when it closes.
            if (element is Picker picker)
                AskPicker(picker);
            else if (element is DatePicker datePicker)
                AskValue(datePicker, "[DatePicker] choose a date (dd.MM.yyyy)", text => SetDate(datePicker, text));
            else if (element is TimePicker timePicker)
                AskValue(timePicker, "[TimePicker] choose a time (HH:mm)", text => SetTime(timePicker, text));
        }

        internal static void SetFocus(VisualElement element)
        {
            if (FocusedElement == element)
                return;

            var previous = FocusedElement;
            FocusedElement = element;
            previous?.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            element.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }

        /// <summary>
        /// Takes the focus from element (null: from whatever has it).
        /// </summary>
        internal static void ClearFocus(VisualElement element)
        {
            var target = element ?? FocusedElement;
            if (target == null)
                return;

            if (FocusedElement == target)
                FocusedElement = null;
            target.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        static void AskPicker(Picker picker)
        {
            var question = "[Picker] " + picker.Title;
            for (int i = 0; i < picker.Items.Count; i++)
                question += "\n  " + (i + 1) + ") " + picker.Items[i];
            question += "\n  (the item or its number; an empty line cancels)";

            AskValue(picker, question, text => SelectItem(picker, text));
        }

        static void AskValue(VisualElement element, string question, Func<string, bool> set)
        {
            Ask(question, line =>
            {
                if (line.Trim().Length > 0 && !set(line.Trim()))
                    return false;

                ClearFocus(element);
                return true;
            });
        }

        // ---- values set as a user would ----

        internal static bool SelectItem(Picker picker, string text)
        {
            int index = -1;
            for (int i = 0; i < picker.Items.Count && index < 0; i++)
            {
                if (string.Equals(picker.Items[i], text, StringComparison.OrdinalIgnoreCase))
                    index = i;
            }

            if (index < 0 && int.TryParse(text, out var number) && number >= 1 && number <= picker.Items.Count)
                index = number - 1;

            if (index < 0)
                return false;

            picker.SelectedIndex = index;
            return true;
        }

        internal static bool SetDate(DatePicker picker, string text)
        {
            var formats = new[] { "dd.MM.yyyy", "d.M.yyyy", "yyyy-MM-dd", "dd.MM.yy" };
            if (!DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                && !DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return false;

            picker.Date = date.Date;
            return true;
        }

        internal static bool SetTime(TimePicker picker, string text)
        {
            if (!TimeSpan.TryParseExact(text, new[] { @"h\:mm", @"hh\:mm", @"h\:mm\:ss", @"hh\:mm\:ss" }, CultureInfo.InvariantCulture, out var time))
                return false;

            picker.Time = time;
            return true;
        }

        // ---- alerts, action sheets, prompts ----

        static void Subscribe()
        {
            if (s_Subscribed)
                return;
            s_Subscribed = true;

            MessagingCenter.Subscribe<Page, AlertArguments>(s_Subscriber, Page.AlertSignalName, (page, args) =>
            {
                var question = "[Alert] " + args.Title + "\n" + args.Message;
                question += args.Accept != null ? "\n  1) " + args.Accept + "\n  2) " + args.Cancel : "\n  1) " + args.Cancel;
                Ask(question, line =>
                {
                    line = line.Trim();
                    if (args.Accept == null)
                    {
                        args.SetResult(false);
                        return true;
                    }

                    if (line == "1" || string.Equals(line, args.Accept, StringComparison.OrdinalIgnoreCase))
                        args.SetResult(true);
                    else if (line == "2" || string.Equals(line, args.Cancel, StringComparison.OrdinalIgnoreCase))
                        args.SetResult(false);
                    else
                        return false;
                    return true;
                });
            });

            MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_Subscriber, Page.ActionSheetSignalName, (page, args) =>
            {
                var buttons = new List<string>();
                if (args.Destruction != null)
                    buttons.Add(args.Destruction);
                buttons.AddRange(args.Buttons.Where(b => b != null));
                if (args.Cancel != null)
                    buttons.Add(args.Cancel);

                var question = "[ActionSheet] " + args.Title;
                for (int i = 0; i < buttons.Count; i++)
                    question += "\n  " + (i + 1) + ") " + buttons[i];
                question += "\n  (the button or its number; an empty line cancels)";

                Ask(question, line =>
                {
                    line = line.Trim();
                    if (line.Length == 0)
                    {
                        args.SetResult(args.Cancel);
                        return true;
                    }

                    var chosen = buttons.FirstOrDefault(b => string.Equals(b, line, StringComparison.OrdinalIgnoreCase));
                    if (chosen == null && int.TryParse(line, out var number) && number >= 1 && number <= buttons.Count)
                        chosen = buttons[number - 1];
                    if (chosen == null)
                        return false;

                    args.SetResult(chosen);
                    return true;
                });
            });

            MessagingCenter.Subscribe<Page, PromptArguments>(s_Subscriber, Page.PromptSignalName, (page, args) =>
            {
                var question = "[Prompt] " + args.Title + "\n" + args.Message;
                if (!string.IsNullOrEmpty(args.InitialValue))
                    question += "\n  (now: " + args.InitialValue + ")";
                question += "\n  (type the text for " + args.Accept + "; !cancel for " + args.Cancel + ")";

                Ask(question, line =>
                {
                    if (line.Trim() == "!cancel")
                    {
                        args.SetResult(null);
                        return true;
                    }

                    if (args.MaxLength >= 0 && line.Length > args.MaxLength)
                        line = line.Substring(0, args.MaxLength);
                    args.SetResult(line);
                    return true;
                });
            });
        }

        static Question PendingQuestion()
        {
            lock (s_Questions)
                return s_Questions.Count > 0 ? s_Questions.Peek() : null;
        }

        /// <summary>
        /// Prints the question waiting for an answer, unless it was printed already (again).
        /// </summary>
        static void PrintQuestion(bool again)
        {
            var question = PendingQuestion();
            if (question != null && (again || !question.Printed))
            {
                question.Printed = true;
                Print(question.Text);
            }
        }

        // ---- pages ----

        static IReadOnlyList<Page> Popups()
        {
            return PopupSource?.Invoke() ?? new List<Page>();
        }

        /// <summary>
        /// The page shown (the top modal page, else the main page), or null.
        /// </summary>
        internal static Page RootPage()
        {
            var main = Application.Current?.MainPage;
            if (main == null)
                return null;

            var modal = main.Navigation.ModalStack;
            return modal.Count > 0 ? modal[modal.Count - 1] : main;
        }

        /// <summary>
        /// The root page and the pages it shows, outermost first.
        /// </summary>
        internal static List<Page> VisibleChain()
        {
            var chain = new List<Page>();
            var page = RootPage();
            while (page != null)
            {
                chain.Add(page);
                switch (page)
                {
                    case NavigationPage navigation:
                        page = navigation.CurrentPage;
                        break;
                    case FlyoutPage flyout:
                        if (flyout.Flyout != null)
                            chain.Add(flyout.Flyout);
                        page = flyout.Detail;
                        break;
                    case MultiPage<Page> multi:
                        page = multi.CurrentPage;
                        break;
                    default:
                        page = null;
                        break;
                }
            }

            return chain;
        }

        /// <summary>
        /// Sends Appearing to pages that came on screen and Disappearing to those that left, as
        /// the renderers do; true when anything changed.
        /// </summary>
        static bool UpdateVisiblePages()
        {
            var now = VisibleChain();
            bool changed = false;

            for (int i = s_Visible.Count - 1; i >= 0; i--)
            {
                if (!now.Contains(s_Visible[i]))
                {
                    changed = true;
                    Guarded(s_Visible[i].SendDisappearing);
                }
            }

            var before = s_Visible;
            s_Visible = now;
            foreach (var page in now)
            {
                if (!before.Contains(page))
                {
                    changed = true;
                    Show(page);
                    Guarded(page.SendAppearing);
                }
            }

            // Popups appear through their plugin; here they only get their renderer.
            foreach (var popup in Popups())
            {
                if (!popup.IsPlatformEnabled)
                {
                    changed = true;
                    Show(popup);
                }
            }

            return changed;
        }

        /// <summary>
        /// What creating a page's renderer does: the page is then platform enabled, which also
        /// sends the alerts it raised before it was shown.
        /// </summary>
        static void Show(Page page)
        {
            Hook(page);
            foreach (var element in page.Descendants())
                Hook(element);
            page.IsPlatformEnabled = true;
            // The renderer gives the page the size of the screen (DORVERIO_SCREEN, "width x height"
            // in device-independent units; unset: 360x640).
            var size = (System.Environment.GetEnvironmentVariable("DORVERIO_SCREEN") ?? "360x640").Split('x');
            Guarded(() => page.Layout(new Rectangle(0, 0, double.Parse(size[0], CultureInfo.InvariantCulture), double.Parse(size[1], CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Runs a page's event handlers; an exception they throw is printed.
        /// </summary>
        static void Guarded(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                PrintError(e);
            }
        }

        static void PrintScreen(bool busy)
        {
            var view = new ScreenView();
            try
            {
                view.Build(VisibleChain(), Popups());
            }
            catch (Exception e)
            {
                PrintError(e);
            }

            s_Items = view.Items;
            var text = view.Text;
            if (busy)
                text += "(still working)\n";
            Print(text.TrimEnd('\n'));
        }

        internal static void PrintError(Exception e)
        {
            Print("[Error] " + e);
        }

        // ---- commands ----

        static void Execute(string line)
        {
            var question = PendingQuestion();
            if (question != null && line.Trim() != "quit")
            {
                if (question.Answer(line))
                {
                    lock (s_Questions)
                        s_Questions.Dequeue();
                    PrintQuestion(false);
                }
                else
                {
                    Print("(not an answer)");
                    PrintQuestion(true);
                }

                return;
            }

            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;

            switch (parts[0].ToLowerInvariant())
            {
                case "show":
                    return;
                case "quit":
                    s_Quit = true;
                    return;
                case "back":
                    Back();
                    return;
                case "sleep":
                    Sleep();
                    return;
                case "resume":
                    Resume();
                    return;
                case "tap":
                case "type":
                case "pick":
                    break;
                default:
                    Print("commands: show | tap N | type N text | pick N item | back | sleep | resume | quit");
                    return;
            }

            if (parts.Length < 2 || !int.TryParse(parts[1], out var number) || number < 1 || number > s_Items.Count)
            {
                Print("(no item " + (parts.Length > 1 ? parts[1] : "") + ")");
                return;
            }

            var item = s_Items[number - 1];
            var argument = parts.Length > 2 ? parts[2] : "";
            switch (parts[0].ToLowerInvariant())
            {
                case "tap":
                    if (item.Tap == null)
                        Print("(nothing happens)");
                    else if (!item.Enabled)
                        Print("(disabled)");
                    else
                        item.Tap();
                    break;
                case "type":
                    if (item.Type == null)
                        Print("(item " + number + " takes no text)");
                    else if (!item.Enabled)
                        Print("(disabled)");
                    else if (!item.Type(argument))
                        Print("(not a value for item " + number + ")");
                    break;
                case "pick":
                    if (item.Pick == null)
                        Print("(item " + number + " is no picker)");
                    else if (!item.Enabled)
                        Print("(disabled)");
                    else if (!item.Pick(argument))
                        Print("(no such item: " + argument + ")");
                    break;
            }
        }

        /// <summary>
        /// The back button: the top popup first (unless it handles the button itself), then the
        /// top modal page, then the page's own handling (NavigationPage pops).
        /// </summary>
        static void Back()
        {
            var popups = Popups();
            if (popups.Count > 0)
            {
                if (!popups[popups.Count - 1].SendBackButtonPressed() && PopPopup != null)
                    Observe(PopPopup());
                return;
            }

            var root = RootPage();
            if (root == null)
                return;

            if (root.SendBackButtonPressed())
                return;

            if (root != Application.Current.MainPage)
            {
                Observe(Application.Current.MainPage.Navigation.PopModalAsync());
                return;
            }

            Print("[Android] back on the first page: the app would close");
        }

        static void Sleep()
        {
            if (FormsAppCompatActivity.Loaded != null)
            {
                FormsAppCompatActivity.Loaded.PerformPause();
                FormsAppCompatActivity.Loaded.PerformStop();
            }
            else
            {
                Application.Current?.SendSleep();
            }

            Print("[Android] app in the background");
        }

        static void Resume()
        {
            if (FormsAppCompatActivity.Loaded != null)
            {
                FormsAppCompatActivity.Loaded.PerformStart();
                FormsAppCompatActivity.Loaded.PerformResume();
            }
            else
            {
                Application.Current?.SendResume();
            }
        }

        /// <summary>
        /// Prints the exception of a task that nobody awaits.
        /// </summary>
        internal static void Observe(Task task)
        {
            task?.ContinueWith(t => PrintError(t.Exception.GetBaseException()), CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.Default);
        }

        sealed class Question
        {
            public Question(string text, Func<string, bool> answer)
            {
                Text = text;
                Answer = answer;
            }

            public string Text { get; }

            public Func<string, bool> Answer { get; }

            public bool Printed { get; set; }
        }

        /// <summary>
        /// Reads input lines on a thread of its own, one at a time and only when the loop asks for
        /// the next one, so the UI keeps running while the user types.
        /// </summary>
        sealed class LineReader
        {
            readonly object m_Gate = new object();
            readonly TextReader m_Input;
            bool m_Requested;
            bool m_HasLine;
            bool m_End;
            string m_Line;

            public LineReader(TextReader input)
            {
                m_Input = input;
                new Thread(ReadLines) { IsBackground = true, Name = "screen input" }.Start();
            }

            public bool TryTake(out string line, out bool end)
            {
                lock (m_Gate)
                {
                    line = m_Line;
                    end = m_End && !m_HasLine;
                    if (m_HasLine)
                    {
                        m_HasLine = false;
                        m_Line = null;
                        return true;
                    }

                    if (end)
                        return true;

                    if (!m_Requested)
                    {
                        m_Requested = true;
                        Monitor.PulseAll(m_Gate);
                    }

                    return false;
                }
            }

            void ReadLines()
            {
                while (true)
                {
                    lock (m_Gate)
                    {
                        while (!m_Requested)
                            Monitor.Wait(m_Gate);
                    }

                    string line;
                    try
                    {
                        line = m_Input.ReadLine();
                    }
                    catch (Exception)
                    {
                        line = null;
                    }

                    lock (m_Gate)
                    {
                        m_Requested = false;
                        if (line == null)
                            m_End = true;
                        else
                        {
                            m_Line = line;
                            m_HasLine = true;
                        }
                    }

                    Loop.Wake();
                    if (line == null)
                        return;
                }
            }
        }
    }
}

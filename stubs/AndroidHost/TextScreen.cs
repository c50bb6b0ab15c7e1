// Stand-in for the phone's screen and touch: the app's screen printed as text after every step, and
// commands read from standard input acting as the user's fingers (see Run for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public static class TextScreen
    {
        public const string Help =
            "commands: tap <target> | type <target> <text> | pick <target> <item> | date <target> <dd/MM/yyyy> | " +
            "tick <target> | untick <target> | tab <title> | back | answer <button> | wait <seconds>; " +
            "a target is a field name (x:Name) or visible text; put it in \"quotes\" when it has spaces and more follows.";

        /// <summary>Runs the activity on the stand-in phone (data folder: $DEVICE_HOME, else
        /// ~/.torroto-device), printing the screen after each step and reading commands from stdin
        /// until its end; then open alerts are cancelled, the app is let finish, and the process exits 0.</summary>
        public static void Run(FormsAppCompatActivity activity)
        {
            var home = Environment.GetEnvironmentVariable("DEVICE_HOME");
            if (string.IsNullOrEmpty(home))
                home = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".torroto-device");
            Console.OutputEncoding = Encoding.UTF8;
            Phone.Start(home);
            Phone.Interactive = true;
            Console.WriteLine($"[phone] data folder {Phone.DataDirectory}");
            Console.WriteLine("[phone] " + Help);
            Step(() => Phone.Launch(activity));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                Step(() => Execute(line));
            }
            Console.WriteLine("[phone] end of input: open alerts are cancelled");
            Phone.Interactive = false;
            Step(() => Phone.RunUntilIdle());
            Console.Out.Flush();
            Environment.Exit(0);
        }

        static readonly HashSet<Alert> reported = new HashSet<Alert>();

        static void Step(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("error: " + (e is InvalidOperationException || e is ArgumentException || e is TimeoutException || e is FormatException ? "" : e.GetType().Name + ": ") + e.Message); }
            // Alerts answered during the step (open ones are part of the screen below).
            foreach (var alert in Phone.Alerts.Where(a => a.IsAnswered && reported.Add(a))) Console.WriteLine("(" + alert + ")");
            Console.Write(Phone.Render());
            Console.WriteLine();
        }

        /// <summary>Runs one command line.</summary>
        public static void Execute(string line)
        {
            var space = line.IndexOf(' ');
            var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "tap": Phone.Tap(Need(Unquote(rest), "target")); break;
                case "type": { var (target, text) = Split(rest); Phone.Type(target, text); break; }
                case "pick": { var (target, item) = Split(rest); Phone.Pick(target, Need(item, "item")); break; }
                case "date":
                    {
                        var (target, text) = Split(rest);
                        if (!DateTime.TryParseExact(text, new[] { "dd/MM/yyyy", "d/M/yyyy", "dd-MM-yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            throw new FormatException($"\"{text}\" is not a date like 31/12/2021.");
                        Phone.PickDate(target, date);
                        break;
                    }
                case "tick": Phone.Tick(Need(Unquote(rest), "target"), true); break;
                case "untick": Phone.Tick(Need(Unquote(rest), "target"), false); break;
                case "tab": Phone.SelectTab(Need(Unquote(rest), "title")); break;
                case "back": Phone.Back(); break;
                case "answer":
                    if (Phone.PendingAlerts.Count == 0) throw new InvalidOperationException("No alert is open.");
                    Phone.Answer(Need(Unquote(rest), "button"));
                    break;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) || seconds < 0)
                        throw new FormatException($"\"{rest}\" is not a number of seconds.");
                    Phone.Wait(TimeSpan.FromSeconds(seconds));
                    break;
                default: throw new ArgumentException($"Unknown command \"{command}\". " + Help);
            }
        }

        static string Need(string value, string what) =>
            string.IsNullOrEmpty(value) ? throw new ArgumentException($"Missing {what}. " + Help) : value;

        static string Unquote(string s) => s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s;

        /// <summary>"target rest of line" or "\"target with spaces\" rest of line".</summary>
        static (string, string) Split(string rest)
        {
            string target, tail;
            if (rest.StartsWith("\""))
            {
                var end = rest.IndexOf('"', 1);
                if (end < 0) throw new ArgumentException("Unclosed quote. " + Help);
                target = rest.Substring(1, end - 1);
                tail = rest.Substring(end + 1).Trim();
            }
            else
            {
                var space = rest.IndexOf(' ');
                target = space < 0 ? rest : rest.Substring(0, space);
                tail = space < 0 ? "" : rest.Substring(space + 1).Trim();
            }
            return (Need(target, "target"), Unquote(tail));
        }
    }
}

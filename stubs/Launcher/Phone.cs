// Stand-in for the Android device, which can't run here: it starts the installed app at its
// launcher activity with a data folder, takes typed commands (tap, press, back, slide) and shows
// the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using RangeSlider;

namespace Launcher
{
    public class Phone
    {
        public const string Help = "Commands: tap ID [N] | press BUTTON | back | slide left|right VALUE | screen | quit";

        /// <summary>Starts the app; returns at once, while its launcher activity is showing.</summary>
        public Phone(string dataFolder)
        {
            ActivityThread.Launch(Assembly.Load("GMAT.Android"), dataFolder);
        }

        public bool Stopped
        {
            get { return ActivityThread.Crash != null; }
        }

        /// <summary>Runs one command, waits until the app is idle and returns the screen.</summary>
        public string Do(string command)
        {
            var words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var error = words.Length == 0 ? null : Run(words);
            ActivityThread.WaitIdle();
            return (error == null ? string.Empty : error + "\n") + Screen();
        }

        private string Run(string[] words)
        {
            string error = null;
            switch (words[0])
            {
                case "tap":
                    ActivityThread.Invoke(() =>
                    {
                        if (ActivityThread.Dialog != null)
                            error = "A dialog is open.";
                        else
                        {
                            // Unlike a finger on the device, this takes the Nth shown view with
                            // that id (the first when no N is given) and calls PerformClick,
                            // whether or not another view covers it.
                            var view = Shown().Select(v => v.Key).Where(v => ActivityThread.ResourceName("Id", v.Id) == words[1]).Skip(words.Length > 2 ? int.Parse(words[2]) - 1 : 0).FirstOrDefault();
                            if (view == null || !view.PerformClick())
                                error = "Nothing to tap at " + string.Join(" ", words.Skip(1)) + ".";
                        }
                    });
                    break;
                case "press":
                    var button = string.Join(" ", words.Skip(1));
                    ActivityThread.Invoke(() => error = ActivityThread.Dialog != null && ActivityThread.Dialog.Press(button) ? null : "No dialog button " + button + ".");
                    break;
                case "back":
                    ActivityThread.Invoke(() =>
                    {
                        if (ActivityThread.Dialog != null)
                            ActivityThread.Dialog = null;
                        else if (ActivityThread.Top != null)
                            ActivityThread.Top.OnBackPressed();
                    });
                    break;
                case "slide":
                    ActivityThread.Invoke(() =>
                    {
                        var slider = Shown().Select(v => v.Key).OfType<RangeSliderView>().FirstOrDefault();
                        if (slider == null)
                        {
                            error = "No slider on screen.";
                            return;
                        }
                        var value = Math.Max(0, Math.Min(slider.MaxValue, float.Parse(words[2])));
                        if (words[1] == "left")
                            slider.LeftValue = value;
                        else
                            slider.RightValue = value;
                    });
                    break;
                case "screen":
                    break;
                default:
                    error = Help;
                    break;
            }
            return error;
        }

        /// <summary>The views a user sees on the top activity, in layout order, with their list depth.</summary>
        private static List<KeyValuePair<View, int>> Shown()
        {
            var views = new List<KeyValuePair<View, int>>();
            var top = ActivityThread.Top;
            if (top != null && top.ContentView != null)
                Collect(top.ContentView, 1, views);
            return views;
        }

        private static void Collect(View view, int depth, List<KeyValuePair<View, int>> views)
        {
            if (view.Visibility != ViewStates.Visible || view.Alpha <= 0)
                return;
            views.Add(new KeyValuePair<View, int>(view, depth));
            var group = view as ViewGroup;
            // Every row of a list is collected, not only those that would fit on a device's
            // screen; each list nests its rows one level deeper.
            for (var i = 0; group != null && i < group.ChildCount; i++)
                Collect(group.GetChildAt(i), view is ListView ? depth + 1 : depth, views);
        }

        /// <summary>The top activity's label and its shown views, then a dialog, toasts and opened links.</summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            ActivityThread.Invoke(() =>
            {
                var top = ActivityThread.Top;
                screen.AppendLine(top == null ? "(the app is closed)" : "[" + top.Title + "]");
                foreach (var shown in Shown().Where(v => v.Key is ListView || !(v.Key is ViewGroup)))
                {
                    var name = ActivityThread.ResourceName("Id", shown.Key.Id);
                    var text = Describe(shown.Key);
                    if (name != null || !string.IsNullOrEmpty(text))
                        screen.AppendLine(new string(' ', 2 * shown.Value) + (name == null ? string.Empty : name + ": ") + text);
                }
                var dialog = ActivityThread.Dialog;
                if (dialog != null)
                    screen.AppendLine("Dialog: " + dialog.Title + " - " + dialog.Message + " " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.Key + "]")));
                lock (ActivityThread.Toasts)
                    foreach (var toast in ActivityThread.Toasts)
                        screen.AppendLine("Toast: " + toast);
                lock (ActivityThread.Links)
                    foreach (var link in ActivityThread.Links)
                        screen.AppendLine("Link opened: " + link);
                // Each toast and opened link is reported once and then cleared, whereas a device
                // keeps a toast up for its length.
                ActivityThread.Toasts.Clear();
                ActivityThread.Links.Clear();
                if (ActivityThread.Crash != null)
                    screen.AppendLine("The app has stopped: " + ActivityThread.Crash);
            });
            return screen.ToString();
        }

        private static string Describe(View view)
        {
            var slider = view as RangeSliderView;
            if (slider != null)
                return string.Format("slider {0} - {1} of {2}", slider.LeftValue, slider.RightValue, slider.MaxValue);
            var image = view as ImageView;
            if (image != null)
                return "(" + ActivityThread.ResourceName("Drawable", image.ImageResource) + ")";
            var text = view as TextView;
            return text == null ? null : text.Text;
        }
    }
}

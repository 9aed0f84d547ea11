// Stand-in for Android (Mono.Android), which can't run here: the UI thread, activities and their
// back stack, and dialogs, with only the members the app calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>
    /// The one UI thread, which runs lifecycle calls, taps and posted work in order; the back stack;
    /// what the device shows besides activities (dialog, toasts, opened links); the installed app.
    /// </summary>
    public static class ActivityThread
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly Thread UiThread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        private static int _pending;
        private static DateTime _lastWork = DateTime.UtcNow;

        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<string> Links = new List<string>();
        public static AlertDialog Dialog;
        public static Exception Crash;
        public static Assembly App { get; private set; }
        public static Context ApplicationContext { get; private set; }

        static ActivityThread()
        {
            UiThread.Start();
        }

        public static bool IsUiThread
        {
            get { return Thread.CurrentThread == UiThread; }
        }

        public static Activity Top
        {
            get { lock (Stack) return Stack.LastOrDefault(); }
        }

        /// <summary>Starts the app's launcher activity with the given data folder (its home).</summary>
        public static void Launch(Assembly app, string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(dataFolder));
            Invoke(() =>
            {
                lock (Stack) Stack.Clear();
                Toasts.Clear();
                Links.Clear();
                Dialog = null;
                Crash = null;
                App = app;
                ApplicationContext = new Context();
                var main = app.GetTypes().First(t => (t.GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute()).MainLauncher);
                StartActivity(new Intent(ApplicationContext, main));
            });
        }

        public static void Post(Action action)
        {
            Interlocked.Increment(ref _pending);
            Queue.Add(action);
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void Invoke(Action action)
        {
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { action(); } finally { done.Set(); } });
                done.Wait();
            }
        }

        /// <summary>
        /// Waits until the UI thread has had nothing to do, and no other thread of the app has run
        /// or waited to, for a moment.
        /// </summary>
        public static void WaitIdle()
        {
            while (true)
            {
                if (Volatile.Read(ref _pending) > 0 || ThreadPool.PendingWorkItemCount > 0 || OtherThreadsRunning())
                    _lastWork = DateTime.UtcNow;
                else if (DateTime.UtcNow - _lastWork > TimeSpan.FromMilliseconds(300))
                    return;
                Thread.Sleep(10);
            }
        }

        /// <summary>Whether a thread other than the caller is running or waiting on disk.</summary>
        private static bool OtherThreadsRunning()
        {
            var self = Path.GetFileName(new FileInfo("/proc/thread-self").LinkTarget);
            foreach (var task in Directory.GetDirectories("/proc/self/task"))
            {
                if (Path.GetFileName(task) == self)
                    continue;
                try
                {
                    var stat = File.ReadAllText(Path.Combine(task, "stat"));
                    var state = stat[stat.LastIndexOf(')') + 2];
                    if (state == 'R' || state == 'D')
                        return true;
                }
                catch (IOException)
                {
                }
            }
            return false;
        }

        private static void Loop()
        {
            foreach (var action in Queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Crash = Crash ?? ex;
                }
                _lastWork = DateTime.UtcNow;
                Interlocked.Decrement(ref _pending);
            }
        }

        public static string ResourceName(string kind, int id)
        {
            var field = ResourceClass(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetValue(null) == id);
            return field == null ? null : field.Name;
        }

        internal static int ResourceId(string kind, string name)
        {
            return (int)ResourceClass(kind).GetField(name).GetValue(null);
        }

        /// <summary>The app's resource file of that kind and id, e.g. Resources/layout/Home.xml.</summary>
        internal static string ResourceFile(string kind, string folder, int id)
        {
            var path = Path.Combine(Path.GetDirectoryName(App.Location), "Resources", folder, ResourceName(kind, id) + ".xml");
            if (!File.Exists(path))
                throw new FileNotFoundException("Resource not found: " + path);
            return path;
        }

        private static Type ResourceClass(string kind)
        {
            return App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null).GetNestedType(kind);
        }

        /// <summary>
        /// Android pauses the previous activity before the new one is created and only then stops
        /// it. This stub has no OnPause, so the previous activity gets only OnStop, after the new
        /// one has already run OnCreate, OnStart and OnResume.
        /// </summary>
        internal static void StartActivity(Intent intent)
        {
            var previous = Top;
            var activity = (Activity)Activator.CreateInstance(intent.ActivityType);
            activity.Intent = intent;
            lock (Stack) Stack.Add(activity);
            activity.PerformCreate();
            activity.PerformStart();
            if (previous == null)
                return;
            previous.PerformStop();
            if (previous.Attribute.NoHistory)
                lock (Stack) Stack.Remove(previous);
        }

        /// <summary>
        /// On Android, finishing the top activity gives the one below OnRestart, OnStart and
        /// OnResume, and gives the finished one OnStop and then OnDestroy. Here the one below gets
        /// only OnStart and OnResume, the finished one gets only OnStop, and everything runs at
        /// once instead of on a later turn of the UI thread.
        /// </summary>
        internal static void Finish(Activity activity)
        {
            var wasTop = activity == Top;
            lock (Stack) Stack.Remove(activity);
            if (!wasTop)
                return;
            var below = Top;
            if (below != null)
                below.PerformStart();
            activity.PerformStop();
        }
    }

    public class Activity : Context
    {
        private View _contentView;

        public Intent Intent { get; internal set; }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public View ContentView
        {
            get { return _contentView; }
        }

        internal ActivityAttribute Attribute
        {
            get { return GetType().GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute(); }
        }

        public string Title
        {
            get { return Attribute.Label ?? GetType().Name; }
        }

        internal void PerformCreate()
        {
            OnCreate(null);
        }

        internal void PerformStart()
        {
            OnStart();
            OnResume();
        }

        internal void PerformStop()
        {
            OnStop();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            ActivityThread.Finish(this);
        }

        public virtual void SetContentView(int layoutResId)
        {
            _contentView = LayoutInflater.Inflate(layoutResId, null);
        }

        public View FindViewById(int id)
        {
            return _contentView == null ? null : _contentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>Runs at once on the UI thread, else posts to it.</summary>
        public void RunOnUiThread(Action action)
        {
            if (ActivityThread.IsUiThread)
                action();
            else
                ActivityThread.Post(action);
        }
    }

    public class AlertDialog
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons { get; private set; }

        /// <summary>Closes the dialog and runs the handler of the button with that text.</summary>
        public bool Press(string text)
        {
            var index = Buttons.FindIndex(b => b.Key == text);
            if (index < 0)
                return false;
            ActivityThread.Dialog = null;
            Buttons[index].Value(this, new DialogClickEventArgs());
            return true;
        }

        public class Builder
        {
            private readonly AlertDialog _dialog = new AlertDialog { Buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>() };

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            /// <summary>
            /// In this stub, each of these three setters appends a button in call order, so calling
            /// one twice gives two buttons. An Android builder keeps one positive, one negative and
            /// one neutral button, each at a fixed place, and a second call replaces the first.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(text, handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(text, handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(text, handler);
            }

            private Builder AddButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            /// <summary>
            /// Nothing is drawn here. The dialog is only kept in ActivityThread.Dialog, which
            /// replaces any dialog shown before it, whereas Android can show several dialogs at
            /// once.
            /// </summary>
            public AlertDialog Show()
            {
                ActivityThread.Dialog = _dialog;
                return _dialog;
            }
        }
    }
}

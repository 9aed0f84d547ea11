// Stand-in for Android (Mono.Android), which can't run here: contexts, intents, preferences kept
// in the data folder, and the app's Assets folder, with only the members the app calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class Context
    {
        public Context ApplicationContext
        {
            get { return ActivityThread.ApplicationContext; }
        }

        public AssetManager Assets
        {
            get { return new AssetManager(); }
        }

        public Resources Resources
        {
            get { return new Resources(); }
        }

        /// <summary>
        /// The mode is ignored. Android keeps these stores as XML files, while this stub keeps them
        /// as key=value text.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Get(name);
        }

        /// <summary>A link (ActionView) opens outside the app; any other intent starts its activity.</summary>
        public void StartActivity(Intent intent)
        {
            if (intent.Action == Intent.ActionView)
                lock (ActivityThread.Links) ActivityThread.Links.Add(intent.Data.ToString());
            else
                ActivityThread.Post(() => ActivityThread.StartActivity(intent));
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, global::Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }

        public string Action { get; private set; }
        public global::Android.Net.Uri Data { get; private set; }
        public Type ActivityType { get; private set; }

        /// <summary>What the starter hands to the started activity.</summary>
        public object Extra { get; set; }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        float GetFloat(string key, float defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        bool Commit();
    }

    /// <summary>One store per name, kept as key=value lines in the data folder's shared_prefs.</summary>
    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private static readonly Dictionary<string, SharedPreferences> Stores = new Dictionary<string, SharedPreferences>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _edits = new Dictionary<string, string>();
        private readonly string _path;

        private SharedPreferences(string path)
        {
            _path = path;
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                    _values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static SharedPreferences Get(string name)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "shared_prefs", name + ".txt");
            lock (Stores)
            {
                SharedPreferences store;
                if (!Stores.TryGetValue(path, out store))
                    Stores[path] = store = new SharedPreferences(path);
                return store;
            }
        }

        private string Read(string key)
        {
            string value;
            lock (_values) return _values.TryGetValue(key, out value) ? value : null;
        }

        public string GetString(string key, string defValue)
        {
            return Read(key) ?? defValue;
        }

        /// <summary>
        /// Values are stored as text and parsed on read, so a value put with PutInt also reads
        /// through GetFloat. Android throws ClassCastException when the stored type differs.
        /// </summary>
        public int GetInt(string key, int defValue)
        {
            var value = Read(key);
            return value == null ? defValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public float GetFloat(string key, float defValue)
        {
            var value = Read(key);
            return value == null ? defValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Every editor is the store itself, so pending edits from separate Edit calls are pooled
        /// and committed together. Android gives each Edit call its own editor.
        /// </summary>
        public ISharedPreferencesEditor Edit()
        {
            return this;
        }

        private ISharedPreferencesEditor Put(string key, IFormattable value)
        {
            lock (_edits) _edits[key] = value.ToString(null, CultureInfo.InvariantCulture);
            return this;
        }

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            lock (_edits) _edits[key] = value;
            return this;
        }

        public ISharedPreferencesEditor PutInt(string key, int value)
        {
            return Put(key, value);
        }

        public ISharedPreferencesEditor PutFloat(string key, float value)
        {
            return Put(key, value);
        }

        /// <summary>
        /// A failed write throws here, instead of returning false as Android's Commit does.
        /// </summary>
        public bool Commit()
        {
            lock (_values)
            {
                lock (_edits)
                {
                    foreach (var edit in _edits)
                        _values[edit.Key] = edit.Value;
                    _edits.Clear();
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllLines(_path, _values.Select(v => v.Key + "=" + v.Value));
            }
            return true;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait
    }
}

namespace Android.Content.Res
{
    /// <summary>Reads the app's Assets folder, which lies beside the app.</summary>
    public class AssetManager
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(Path.GetDirectoryName(ActivityThread.App.Location), "Assets", fileName));
        }
    }

    public class Resources
    {
        public DisplayMetrics DisplayMetrics
        {
            // Density is fixed at 1, so dp and pixel sizes come out equal; on a device it follows
            // the screen.
            get { return new DisplayMetrics { Density = 1 }; }
        }
    }
}

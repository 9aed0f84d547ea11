// Stand-in for Android (Mono.Android), which can't run here: views, the layout inflater that
// builds them from the app's layout files, and animations, with only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible,
        Invisible,
        Gone
    }

    public class View
    {
        public View(Context context)
        {
            Alpha = 1;
            Enabled = true;
        }

        /// <summary>Takes the id and visibility of its layout element.</summary>
        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
            Attributes = attrs;
            var id = attrs.GetAttributeValue(AttributeSet.Android, "id");
            if (id != null)
                Id = ActivityThread.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            var visibility = attrs.GetAttributeValue(AttributeSet.Android, "visibility");
            if (visibility != null)
                Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
        }

        public IAttributeSet Attributes { get; private set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public float Alpha { get; set; }
        public bool Enabled { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }

        public event EventHandler Click;

        /// <summary>A tap: a disabled view or one without a handler takes none.</summary>
        public bool PerformClick()
        {
            // Android's PerformClick calls the listener even on a disabled view, since only touch
            // input is blocked there. This stub ignores taps on disabled views.
            var click = Click;
            if (!Enabled || click == null)
                return false;
            click(this, EventArgs.Empty);
            return true;
        }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>Animations end at once: AnimationEnd is raised on the UI thread.</summary>
        public void StartAnimation(Animation animation)
        {
            // No AnimationStart is raised and nothing is drawn. The end handler runs on a later
            // turn of the UI thread, not after the animation's duration.
            ActivityThread.Post(animation.End);
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int ChildCount
        {
            get { return _children.Count; }
        }

        public View GetChildAt(int index)
        {
            return _children[index];
        }

        public void AddView(View child)
        {
            _children.Add(child);
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            AddView(child);
        }

        public void RemoveAllViews()
        {
            _children.Clear();
        }

        public override View FindViewById(int id)
        {
            return base.FindViewById(id) ?? _children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
            }
        }
    }

    /// <summary>Builds views from the app's layout file named after the Resource.Layout field with the id.</summary>
    public class LayoutInflater
    {
        private readonly Context _context;

        public LayoutInflater(Context context)
        {
            _context = context;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // With attachToRoot, Android returns the root it attached to, while this stub returns
            // the inflated view itself. Layout parameters from the root are not applied.
            var view = Create(XDocument.Load(ActivityThread.ResourceFile("Layout", "layout", resource)).Root);
            if (attachToRoot)
                root.AddView(view);
            return view;
        }

        /// <summary>Plain names are the platform's widgets; a dotted name is a custom view's class.</summary>
        private View Create(XElement element)
        {
            var name = element.Name.LocalName;
            var type = name.Contains(".")
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null)
                : typeof(View).Assembly.GetTypes().First(t => t.Name == name && (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views"));
            var view = (View)Activator.CreateInstance(type, _context, new AttributeSet(element));
            var group = view as ViewGroup;
            if (group != null)
                foreach (var child in element.Elements())
                    group.AddView(Create(child));
            return view;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation
    {
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void End()
        {
            var handler = AnimationEnd;
            if (handler != null)
                handler(this, new AnimationEndEventArgs());
        }

        public class AnimationEndEventArgs : EventArgs
        {
        }
    }

    public static class AnimationUtils
    {
        /// <summary>The animation's file must be among the app's resources.</summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            ActivityThread.ResourceFile("Animation", "anim", id);
            return new Animation();
        }
    }
}

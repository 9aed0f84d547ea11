// Stand-in for Android (Mono.Android), which can't run here: the widgets, list adapters and toasts
// that the app uses, with only the members it calls. A widget keeps its text, image and handlers.
using System;
using Android.App;
using Android.Content;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Text = attrs.GetAttributeValue(AttributeSet.Android, "text");
        }

        public string Text { get; set; }
        public string Hint { get; set; }
        public IMovementMethod MovementMethod { get; set; }

        public Java.Lang.ICharSequence TextFormatted
        {
            // Unlike Android, styled spans are lost: only plain text is kept and returned.
            get { return new Java.Lang.String(Text); }
            set { Text = value == null ? null : value.ToString(); }
        }

        /// <summary>
        /// Never raised here, even when Text changes, unlike Android.
        /// </summary>
        public event EventHandler TextChanged;
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public bool Checked { get; set; }

        /// <summary>
        /// Never raised here, unlike Android, which raises it when Checked changes.
        /// </summary>
        public event EventHandler CheckedChange;
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class SeekBar : View
    {
        public SeekBar(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// Not clamped to the bar's range as on Android, and ProgressChanged is never raised here.
        /// </summary>
        public int Progress { get; set; }

        public event EventHandler ProgressChanged;
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var src = attrs.GetAttributeValue(AttributeSet.Android, "src");
            if (src != null)
                ImageResource = ActivityThread.ResourceId("Drawable", src.Substring(src.IndexOf('/') + 1));
        }

        /// <summary>The drawable's id; the device shows its name.</summary>
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    /// <summary>Creates every row from its adapter when the adapter is set.</summary>
    public class ListView : ViewGroup
    {
        private BaseAdapter _adapter;

        public ListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public BaseAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                RemoveAllViews();
                // Every row is built at once with no view to reuse; Android builds only the rows
                // on screen and recycles them.
                for (var position = 0; value != null && position < value.Count; position++)
                    AddView(value.GetView(position, null, this));
            }
        }
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public enum ToastLength
    {
        Short
    }

    public class Toast
    {
        private string _text;

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast { _text = text };
        }

        public void Show()
        {
            lock (ActivityThread.Toasts) ActivityThread.Toasts.Add(_text);
        }
    }
}

// Stand-in for Android (Mono.Android), which can't run here: bundles, URIs, HTML text, layout
// attributes, display metrics and Java objects, with only the members the app calls.
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// This does nothing here, whereas in Xamarin.Android it updates the resource ids of
        /// referenced libraries.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string _uriString;

        private Uri(string uriString)
        {
            _uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return _uriString;
        }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>The text without its tags, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            // Android keeps formatting and links as spans and turns br and paragraph tags into
            // line breaks. Here every tag is dropped, leaving plain text with no breaks.
            return new Spanned(WebUtility.HtmlDecode(Regex.Replace(source ?? string.Empty, "<[^>]*>", string.Empty)));
        }

        private class Spanned : Java.Lang.String, ISpanned
        {
            public Spanned(string text)
                : base(text)
            {
            }
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class LinkMovementMethod : IMovementMethod
    {
        public static readonly LinkMovementMethod Instance = new LinkMovementMethod();
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public float Density { get; set; }
    }

    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceURI, string name);
    }

    /// <summary>The attributes of a layout element.</summary>
    public class AttributeSet : IAttributeSet
    {
        public const string Android = "http://schemas.android.com/apk/res/android";
        public const string Local = "http://schemas.android.com/apk/res-auto";
        private readonly XElement _element;

        public AttributeSet(XElement element)
        {
            _element = element;
        }

        public string GetAttributeValue(string namespaceURI, string name)
        {
            var attribute = _element.Attribute(XName.Get(name, namespaceURI));
            return attribute == null ? null : attribute.Value;
        }
    }
}

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object
    {
        private readonly object _value;

        public Object()
        {
        }

        private Object(object value)
        {
            _value = value;
        }

        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public override string ToString()
        {
            return _value == null ? base.ToString() : _value.ToString();
        }
    }

    public class String : Object, ICharSequence
    {
        private readonly string _text;

        public String(string text)
        {
            _text = text;
        }

        public override string ToString()
        {
            return _text;
        }
    }
}

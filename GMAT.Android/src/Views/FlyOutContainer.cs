using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GMAT.Android.Views
{
    /// <summary>
    /// The fly-out menu of a screen: its first child is the menu, the second the screen's content.
    /// The menu shows while the container is opened. isTracking tells whether the menu is being
    /// dragged; menus here open and close by tapping only, so it stays false.
    /// </summary>
    public class FlyOutContainer : FrameLayout
    {
        public bool opened;
        public bool isTracking;

        public FlyOutContainer(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public bool AnimatedOpened
        {
            get { return opened; }
            set
            {
                opened = value;
                GetChildAt(0).Visibility = opened ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}

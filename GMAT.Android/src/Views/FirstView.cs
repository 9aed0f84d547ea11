/*
 * A plain MvvmCross activity that inflates the FirstView layout only after base.OnCreate has run
 * its own setup.
 */
using Android.App;
using Cirrious.MvvmCross.Droid.Views;

namespace GMAT.Android.Views
{
    [Activity(Label = "View for FirstViewModel")]
    public class FirstView : MvxActivity
    {
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FirstView);
        }
    }
}

/*
 * Declares the launcher activity, a portrait MvxSplashScreenActivity that shows the SplashScreen
 * layout while MvvmCross starts up.
 */
using Android.App;
using Android.Content.PM;
using Cirrious.MvvmCross.Droid.Views;
using GMAT.Android;

namespace GMAT.Android
{
    /// <summary>
    /// NoHistory finishes this activity once the user leaves it, so Back does not return to the
    /// splash.
    /// </summary>
    [Activity(Label = "Capital Market"
        , MainLauncher = true
        , Icon = "@drawable/icon"
        , Theme = "@style/Theme.Splash"
        ,NoHistory=true
		,ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen
        : MvxSplashScreenActivity
    {
        public SplashScreen()
            : base(Resource.Layout.SplashScreen)
        {
        }
    }
}

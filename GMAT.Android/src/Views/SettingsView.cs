/*
 * Lets the user pick a question range with a two-thumb slider built in code, saving the chosen
 * minimum and maximum as floats in the settings shared preferences and showing them in a label.
 * OnCreate restores the saved bounds, caps the slider at the view model's question count and hooks
 * up the slider, menu and link handlers. Each slider change rounds the value, then UpdateText
 * persists both bounds and redraws the label. A stored maximum of 0 means no range was chosen yet,
 * so the maximum follows the view model's question count, also when that count arrives later
 * through PropertyChanged.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using GMAT.Core.ViewModels;
using RangeSlider;
using GMAT.Core;
using Android.Net;

namespace GMAT.Android.Views
{
    [Activity(Label = "My Activity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.NoTitleBar")]
    public class SettingsView : MvxActivity
    {
        SettingsViewModel _settingsViewModel { get { return this.ViewModel as SettingsViewModel; } }
        /// <summary>
        /// Current range bounds, mirrored into the "MinNum" and "MaxNum" preference keys by
        /// UpdateText; a _maxNum of 0 means no range is set.
        /// </summary>
        float _minNum, _maxNum;
        /// <summary>
        /// Drop-down panel that the menu image toggles and that hides itself when tapped.
        /// </summary>
        LinearLayout _linearLayoutMenu;
        FlurryClient client = new FlurryClient();

        /// <summary>
        /// Created in code and added to a layout container in OnCreate, not inflated from the
        /// layout.
        /// </summary>
        private RangeSliderView slider;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(GMAT.Android.Resource.Layout.SettingsView);

            var prefs = GetSharedPreferences(Constants.SettingsSharedPreference, FileCreationMode.Private);
            // Missing keys read as 0, which the check below treats as the default state.
            _minNum = prefs.GetFloat("MinNum", 0.0f);
            _maxNum = prefs.GetFloat("MaxNum", 0.0f);

            slider = new RangeSliderView(this, 0, 1, 0);
            slider.LeftValueChanged += slider_LeftValueChanged;
            slider.RightValueChanged += slider_RightValueChanged;
            // The slider's upper bound is the question count known right now; the NumOfQuestions
            // handler raises or lowers it later.
            slider.MaxValue = _settingsViewModel.NumOfQuestions;

            //when set to default
            if (_maxNum == 0)
            {
                // Only the field is set here; the slider keeps its initial thumb positions, and
                // UpdateText below saves this maximum.
                _maxNum = _settingsViewModel.NumOfQuestions;
            }
            else
            {
                // Saved bounds are pushed into the slider only when a non-zero maximum was stored
                // before.
                slider.LeftValue = _minNum;
                slider.RightValue  = _maxNum;
            }

            _linearLayoutMenu = FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutMenu);
            ImageView imageViewMenu = FindViewById<ImageView>(GMAT.Android.Resource.Id.imageViewMenu);
            imageViewMenu.Click += imageViewMenu_Click;
            _linearLayoutMenu.Click += _linearLayoutMenu_Click;

            ViewGroup pSlider = FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutSlider);
            // MatchParent in both directions makes the slider fill its container.
            pSlider.AddView(slider, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            // Persists the bounds at once, so a default maximum taken from the view model is saved
            // even if the slider is never touched.
            UpdateText();

            _settingsViewModel.PropertyChanged += _settingsViewModel_PropertyChanged;

			FlyOutContainer menu = FindViewById<FlyOutContainer>(GMAT.Android.Resource.Id.FlyOutContainer);
			View menuButton = this.FindViewById(GMAT.Android.Resource.Id.MenuContainer);
			// Each tap flips the fly-out menu between opened and closed.
			menuButton.Click += delegate {
				menu.AnimatedOpened = !menu.AnimatedOpened;
			};

            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewAbout).Click += about_Click;
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewHelp).Click += help_Click;
        }

        protected override void OnStart()
        {
            base.OnStart();
            client.OnStartActivity(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            client.OnStopActivity(this);
        }


        private void help_Click(object sender, EventArgs e)
        {
            var uri = global::Android.Net.Uri.Parse("http://www.studyguide.example/mobile/faq.HTML");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void about_Click(object sender, EventArgs e)
        {
            var uri = global::Android.Net.Uri.Parse("http://studyguide.example/mobile/aboutus.html");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        /// <summary>
        /// Empty override without calling base, so the back key does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        void _settingsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ShowLoading")
            {
                FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutLoading).Visibility = _settingsViewModel.ShowLoading ? ViewStates.Visible : ViewStates.Gone;
            }
            else if (e.PropertyName == "NumOfQuestions")
            {
                // Fills in the maximum only while it is still unset; a range the user already
                // chose is kept when the count changes.
                if (_maxNum == 0)
                {
                    _maxNum = _settingsViewModel.NumOfQuestions;
                    UpdateText();
                }
                // The slider's cap always follows the latest question count.
                slider.MaxValue = _settingsViewModel.NumOfQuestions;
            }
        }

        #region slider events

        void UpdateText()
        {
            var prefs = GetSharedPreferences(Constants.SettingsSharedPreference, FileCreationMode.Private);
            ISharedPreferencesEditor prefsEditor = prefs.Edit();
            prefsEditor.PutFloat("MaxNum", _maxNum);
            prefsEditor.PutFloat("MinNum", _minNum);
            // Commit writes synchronously, and both keys are rewritten on every slider change.
            prefsEditor.Commit();

            // Shows only the maximum when the minimum is 0, otherwise "min - max": bounds 0 and 50
            // show "50", bounds 5 and 50 show "5 - 50".
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSliderText).Text = _minNum == 0 ? _maxNum.ToString() : string.Format("{0} - {1}", _minNum, _maxNum);
        }

        void slider_RightValueChanged(float value)
        {
            // Values below 1 are clamped to 1, so a dragged maximum is never saved as 0, which the
            // next OnCreate would read as unset; others are rounded, so 12.6 becomes 13.
            _maxNum = value < 1 ? 1 : (float)Math.Round(value);
            UpdateText();
        }

        void slider_LeftValueChanged(float value)
        {
            // Rounded but not clamped, so the minimum can stay 0, which UpdateText shows as a
            // maximum-only label.
            _minNum = (float)Math.Round(value);
            UpdateText();
        }

        #endregion

        void imageViewMenu_Click(object sender, EventArgs e)
        {
            // Toggles the drop-down panel between visible and gone.
            _linearLayoutMenu.Visibility = _linearLayoutMenu.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
        }

        void _linearLayoutMenu_Click(object sender, EventArgs e)
        {
            // Tapping the open panel closes it.
            _linearLayoutMenu.Visibility = ViewStates.Gone;
        }
    }
}

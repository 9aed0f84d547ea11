/*
 * Shows one percentage line for each question pool (practice, review and test) and one combined
 * line, computed once in OnCreate from the counts in the score shared preferences. CalculateScore
 * reads the correct, incorrect and total counts for each pool in turn, reusing the same locals,
 * and adds them into running sums for the combined line. The remaining handlers open the help and
 * about pages through view intents, toggle the fly-out menu and show or hide the loading panel
 * when the view model's ShowLoading changes. Activity start and stop are forwarded to the client
 * object.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using GMAT.Core.ViewModels;
using GMAT.Core;

using System.ComponentModel;
using Android.Content;

namespace GMAT.Android.Views
{
    [Activity(Label = "My Activity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.NoTitleBar")]
    public class SummaryListView : MvxActivity
    {
        SummaryListViewModel _summaryListViewModel { get { return this.ViewModel as SummaryListViewModel; } }
        FlurryClient client = new FlurryClient();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout is set before any FindViewById call, including those in CalculateScore.
            this.SetContentView(GMAT.Android.Resource.Layout.SummaryList);
            _summaryListViewModel.PropertyChanged += _summaryListViewModel_PropertyChanged;

			FlyOutContainer menu = FindViewById<FlyOutContainer>(GMAT.Android.Resource.Id.FlyOutContainer);
			View menuButton = this.FindViewById(GMAT.Android.Resource.Id.MenuContainer);
			// Each tap flips the fly-out menu between opened and closed.
			menuButton.Click += delegate {
				menu.AnimatedOpened = !menu.AnimatedOpened;
			};

            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewAbout).Click += about_Click;
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewHelp).Click += help_Click;

            //calculate score
            CalculateScore();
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

        private void CalculateScore()
        {
            // Missing keys read as 0, so a pool that was never used shows the zero line.
            ISharedPreferences prefs = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);
            int numerator = 0, denominator = 0; //fraction score for each category
            int total = 0; //total number of question for each category
            int corrAll = 0; //for all corr
            int incorrAll = 0; //for all incorr
            int totalAll = 0; //total number of question for all

            //process practice pool
            corrAll = numerator = prefs.GetInt(Constants.NumOfCorrectPracticeQuestions, 0);
            // In this method denominator holds the incorrect count, not a total; the pool size
            // goes into total.
            incorrAll = denominator = prefs.GetInt(Constants.NumOfIncorrectPracticeQuestions, 0);
            // totalAll starts from the practice pool size, and the later blocks add to it.
            totalAll = total = prefs.GetInt(Constants.NumOfPracticeQuestions, 0);

            // Guards against dividing by zero attempts; with no answers a fixed zero line is
            // shown, and the attempted percentage divides by total.
            if (numerator != 0 || denominator != 0)
            {
                // The correct share is over attempted questions and the attempted share over the
                // pool size: 6 correct, 2 incorrect and 10 total give "75% correct (80%
                // attempted)".
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewPracticeScore).Text = string.Format("{0}% correct ({1}% attempted)",
                        (int)System.Math.Round(((double)numerator / (numerator + denominator)) * 100), (int)System.Math.Round(((double)(numerator + denominator) / total) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewPracticeScore).Text = "0% correct (0% attempted)";
            }

            //process review pool
            corrAll += numerator = prefs.GetInt(Constants.NumOfCorrectReviewQuestions, 0);
            // The review block overwrites numerator, denominator and total with review values
            // only, while += adds them into the combined sums.
            incorrAll += denominator = prefs.GetInt(Constants.NumOfIncorrectReviewQuestions, 0);
            totalAll += total = prefs.GetInt(Constants.NumOfReviewQuestions, 0);

            if (numerator != 0 || denominator != 0)
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewReviewScore).Text = string.Format("{0}% correct ({1}% attempted)",
                        (int)System.Math.Round(((double)numerator / (numerator + denominator)) * 100), (int)System.Math.Round(((double)(numerator + denominator) / total) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewReviewScore).Text = "0% correct (0% attempted)";
            }

            //process test pool
            corrAll += numerator = prefs.GetInt(Constants.NumOfCorrectTestQuestions, 0);
            // After the test block the three sums cover all pools.
            incorrAll += denominator = prefs.GetInt(Constants.NumOfIncorrectTestQuestions, 0);
            totalAll += total = prefs.GetInt(Constants.NumOfTestQuestions, 0);

            if (numerator != 0 || denominator != 0)
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewTestScore).Text = string.Format("{0}% correct ({1}% attempted)",
                        (int)System.Math.Round(((double)numerator / (numerator + denominator)) * 100), (int)System.Math.Round(((double)(numerator + denominator) / total) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewTestScore).Text = "0% correct (0% attempted)";
            }

            //combined score
            if (corrAll != 0 || incorrAll != 0)
            {
                // Pools the raw counts, so a larger pool weighs more: 6 of 8 correct in practice
                // and 1 of 2 in test give round(7/10*100)=70 rather than the mean of 75 and 50.
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScore).Text = string.Format("{0}% correct ({1}% attempted)",
                        (int)System.Math.Round(((double)corrAll / (corrAll + incorrAll)) * 100), (int)System.Math.Round(((double)(corrAll + incorrAll) / totalAll) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScore).Text = "0% correct (0% attempted)";
            }
        }

        private void help_Click(object sender, EventArgs e)
        {
            // A view intent hands the page to whichever app the system resolves for it.
            var uri = global::Android.Net.Uri.Parse("http://www.studyguide.example/mobile/faq.HTML");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void about_Click(object sender, EventArgs e)
        {
            // Same view-intent pattern as help_Click, for the about page.
            var uri = global::Android.Net.Uri.Parse("http://studyguide.example/mobile/aboutus.html");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        void _summaryListViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ShowLoading is handled; all other property changes are ignored.
            if (e.PropertyName == "ShowLoading")
            {
                FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutLoading).Visibility = _summaryListViewModel.ShowLoading ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}

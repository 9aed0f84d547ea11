/*
 * Builds a score table for the practice, review and test question pools plus a combined row,
 * reading the counts once from the score shared preferences when the activity is created.
 * CalculateScore reads the correct, incorrect and total counts for each pool in turn. It writes
 * correct/incorrect/skipped fractions and a percentage line into fixed text views, and adds each
 * pool's counts into running sums for the combined row. The view model is used only to show or
 * hide a loading panel through its PropertyChanged event, and activity start and stop are
 * forwarded to the client object.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using GMAT.Core;
using GMAT.Core.ViewModels;

namespace GMAT.Android.Views
{
    [Activity(Label = "My Activity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.NoTitleBar")]
    public class OverallSummaryView : MvxActivity
    {
        /// <summary>
        /// Uses 'as', so this is null if a view model of another type is bound, and the
        /// subscription in OnCreate then throws a NullReferenceException.
        /// </summary>
        OverallSummaryViewModel _overallSummaryViewModel { get { return this.ViewModel as OverallSummaryViewModel; } }
        /// <summary>
        /// One client per activity instance, fed paired start and stop calls from OnStart and
        /// OnStop.
        /// </summary>
        FlurryClient client = new FlurryClient();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before CalculateScore, because every FindViewById call there
            // looks up views in this layout.
            this.SetContentView(GMAT.Android.Resource.Layout.OverallSummaryView);
            _overallSummaryViewModel.PropertyChanged += _overallSummaryViewModel_PropertyChanged;
            // Scores are computed once here and are not refreshed if the preferences change while
            // the activity stays alive.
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

        void _overallSummaryViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ShowLoading is handled; every other property change is ignored.
            if (e.PropertyName == "ShowLoading")
            {
                FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutLoading).Visibility = _overallSummaryViewModel.ShowLoading ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void CalculateScore()
        {
            // Counts come from the private score preferences file, and any missing key reads as 0.
            ISharedPreferences prefs = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);
            int numerator = 0, denominator = 0; //fraction score for each category
            int corrPrac = 0, corrRev = 0, corrTest = 0, corrAll = 0; //number of current type correct
            int incorrPrac = 0, incorrRev = 0, incorrTest = 0, incorrAll = 0; //number of current type incorrect
            int totalPrac = 0, totalRev = 0, totalTest = 0, totalAll = 0; //total number of question for each category

            //process practice pool
            corrAll = corrPrac = numerator = prefs.GetInt(Constants.NumOfCorrectPracticeQuestions, 0);
            // Chained assignment: denominator first takes the incorrect count, but the next line
            // overwrites it with the pool total, so from there on denominator means total
            // questions, not incorrect answers.
            incorrAll = incorrPrac = denominator = prefs.GetInt(Constants.NumOfIncorrectPracticeQuestions, 0);
            // totalAll starts from the practice total; the review and test blocks add to it with
            // +=.
            totalAll = totalPrac = denominator = prefs.GetInt(Constants.NumOfPracticeQuestions, 0);

            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewCorrectPractice).Text = string.Format("{0}/{1}", numerator, denominator);
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewIncorrectPractice).Text = string.Format("{0}/{1}", incorrPrac, denominator);
            // Skipped is the total minus correct minus incorrect, so 10 total, 6 correct and 2
            // incorrect shows "2/10".
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSkippedPractice).Text = string.Format("{0}/{1}", (denominator - numerator - incorrPrac), denominator);

            // The guard avoids dividing by zero attempts, and a fixed zero line is shown when
            // nothing was answered; the attempted percentage still divides by the pool total.
            if (numerator != 0 || incorrPrac != 0)
            {
                // The correct percentage is taken over attempted questions and the attempted
                // percentage over the pool total: 6 correct, 2 incorrect and 10 total give
                // round(6/8*100)=75 and round(8/10*100)=80, shown as "75% Correct (80%
                // attempted)". Math.Round uses banker's rounding, so 12.5 becomes 12.
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScorePractice).Text = string.Format("{0}% Correct ({1}% attempted)",
                        (int)Math.Round(((double)numerator / (numerator + incorrPrac)) * 100), (int)Math.Round(((double)(numerator + incorrPrac) / denominator) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScorePractice).Text = "0% Correct (0% attempted)";
            }


            //process review pool
            corrAll += corrRev = numerator = prefs.GetInt(Constants.NumOfCorrectReviewQuestions, 0);
            // Same pattern as the practice block, but += folds the review counts into the running
            // sums; numerator and the reused denominator now hold review values only.
            incorrAll += incorrRev = denominator = prefs.GetInt(Constants.NumOfIncorrectReviewQuestions, 0);
            totalAll += totalRev = denominator = prefs.GetInt(Constants.NumOfReviewQuestions, 0);

            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewCorrectReview).Text = string.Format("{0}/{1}", numerator, denominator);
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewIncorrectReview).Text = string.Format("{0}/{1}", incorrRev, denominator);
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSkippedReview).Text = string.Format("{0}/{1}", (denominator - numerator - incorrRev), denominator);

            if (numerator != 0 || incorrRev != 0)
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScoreReview).Text = string.Format("{0}% Correct ({1}% attempted)",
                        (int)Math.Round(((double)numerator / (numerator + incorrRev)) * 100), (int)Math.Round(((double)(numerator + incorrRev) / denominator) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScoreReview).Text = "0% Correct (0% attempted)";
            }

            //process test pool
            corrAll += corrTest = numerator = prefs.GetInt(Constants.NumOfCorrectTestQuestions, 0);
            // After this block corrAll, incorrAll and totalAll hold sums over all three pools.
            incorrAll += incorrTest = denominator = prefs.GetInt(Constants.NumOfIncorrectTestQuestions, 0);
            totalAll += totalTest = denominator = prefs.GetInt(Constants.NumOfTestQuestions, 0);

            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewCorrectTest).Text = string.Format("{0}/{1}", numerator, denominator);
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewIncorrectTest).Text = string.Format("{0}/{1}", incorrTest, denominator);
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSkippedTest).Text = string.Format("{0}/{1}", (denominator - numerator - incorrTest), denominator);

            if (numerator != 0 || incorrTest != 0)
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScoreTest).Text = string.Format("{0}% Correct ({1}% attempted)",
                        (int)Math.Round(((double)numerator / (numerator + incorrTest)) * 100), (int)Math.Round(((double)(numerator + incorrTest) / denominator) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScoreTest).Text = "0% Correct (0% attempted)";
            }

            //combined score
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewCorrectAll).Text = string.Format("{0}/{1}", corrAll, totalAll);
            // Combined fractions use the summed counts, for example totals of 10, 5 and 20 give a
            // denominator of 35.
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewIncorrectAll).Text = string.Format("{0}/{1}", incorrAll, totalAll);
            FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSkippedAll).Text = string.Format("{0}/{1}", (totalAll - corrAll - incorrAll), totalAll);

            if (corrAll != 0 || incorrAll != 0)
            {
                // Pools the raw counts rather than averaging the three pool percentages: 6 of 8
                // correct and 1 of 2 correct give round(7/10*100)=70, not the mean of 75 and 50.
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScoreAll).Text = string.Format("{0}% Correct ({1}% attempted)",
                        (int)Math.Round(((double)corrAll / (corrAll + incorrAll)) * 100), (int)Math.Round(((double)(corrAll + incorrAll) / totalAll) * 100));
            }
            else
            {
                FindViewById<TextView>(GMAT.Android.Resource.Id.textViewScoreAll).Text = "0% Correct (0% attempted)";
            }
        }
    }
}

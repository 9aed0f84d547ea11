/*
 * Shows scores for the single question pool the view model selects, in two switchable panels. One
 * is a summary of correct, incorrect and skipped counts read from the score shared preferences.
 * The other is a per-question list built when the view model reports a Questions change. The
 * switch button cycles between summary and list, tapping a list item swaps the list for a one-item
 * detail list, and the detail adapter's callback returns to the list. Titles and counts both
 * branch on SelectedQuestionType; any other type leaves the layout's titles unchanged and every
 * count at 0.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using GMAT.Android.Adapters;
using GMAT.Core.DataObjects;
using GMAT.Core.ViewModels;
using System.ComponentModel;
using Android.Content;
using GMAT.Core;
using Android.Views;

namespace GMAT.Android.Views
{
    [Activity(Label = "My Activity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.NoTitleBar")]
    public class SummaryView : MvxActivity
    {
        /// <summary>
        /// A hard cast, so a bound view model of another type throws InvalidCastException instead
        /// of yielding null.
        /// </summary>
        public SummaryViewModel SummaryViewModel { get { return (SummaryViewModel)this.ViewModel; } }
        /// <summary>
        /// Views cached once in OnCreate and reused by the switching handlers.
        /// </summary>
        private LinearLayout _linearLayoutSummary, _linearLayoutMenu;
        private ListView _listViewSummary, _listViewQuestionDetail;
        private Button _buttonSwitch;
        private TextView _textViewTitle, _textViewSummaryTitle, _textViewCorrect, _textViewIncorrect, _textViewSkipped, _textViewPercent;
        FlurryClient client = new FlurryClient();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before the lookups below, and each cached view stays fixed
            // for the activity's life.
            this.SetContentView(GMAT.Android.Resource.Layout.SummaryView);
            _buttonSwitch = FindViewById<Button>(GMAT.Android.Resource.Id.ButtonSwitch);
            _linearLayoutSummary = FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutSummary);
            _linearLayoutMenu = FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutMenu);
            _listViewSummary = FindViewById<ListView>(GMAT.Android.Resource.Id.ListViewSummary);
            _listViewQuestionDetail = FindViewById<ListView>(GMAT.Android.Resource.Id.ListViewQuestionDetail);
            _textViewTitle = FindViewById<TextView>(GMAT.Android.Resource.Id.textViewTitle);
            _textViewSummaryTitle = FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSummaryTitle);
            _textViewCorrect = FindViewById<TextView>(GMAT.Android.Resource.Id.textViewCorrect);
            _textViewIncorrect = FindViewById<TextView>(GMAT.Android.Resource.Id.textViewIncorrect);
            _textViewSkipped = FindViewById<TextView>(GMAT.Android.Resource.Id.textViewSkipped);
            _textViewPercent = FindViewById<TextView>(GMAT.Android.Resource.Id.textViewPercent);

            // Both titles are chosen from the selected pool.
            if (SummaryViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice)
            {
                _textViewTitle.Text = "Practice Detail Score";
                _textViewSummaryTitle.Text = "Practice Summary Score";
            }
            else if (SummaryViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review)
            {
                _textViewTitle.Text = "Review Detail Score";
                _textViewSummaryTitle.Text = "Review Summary Score";
            }
            else if (SummaryViewModel.SelectedQuestionType == McqViewModel.QuestionType.Test)
            {
                _textViewTitle.Text = "Test Detail Score";
                _textViewSummaryTitle.Text = "Test Summary Score";
            }

            _buttonSwitch.Click += _buttonSwitch_Click;
            ImageView imageViewMenu = FindViewById<ImageView>(GMAT.Android.Resource.Id.imageViewMenu);
            imageViewMenu.Click += imageViewMenu_Click;
            _linearLayoutMenu.Click += _linearLayoutMenu_Click;
            // No list adapter is set here; the list stays empty until the view model raises a
            // Questions change.
            SummaryViewModel.PropertyChanged += SummaryViewModel_PropertyChanged;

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

        private void CalculateScore()
        {
            // Missing keys read as 0.
            ISharedPreferences prefs = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);
            int numerator = 0, denominator = 0, total = 0; //fraction score for each category
            // numerator takes the correct count, denominator the incorrect count and total the
            // pool size of the selected pool.
            if(SummaryViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice)
            {
                numerator = prefs.GetInt(Constants.NumOfCorrectPracticeQuestions, 0);
                denominator = prefs.GetInt(Constants.NumOfIncorrectPracticeQuestions, 0);
                total = prefs.GetInt(Constants.NumOfPracticeQuestions, 0);
            }
            else if(SummaryViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review)
            {   
                numerator = prefs.GetInt(Constants.NumOfCorrectReviewQuestions, 0);
                denominator = prefs.GetInt(Constants.NumOfIncorrectReviewQuestions, 0);
                total = prefs.GetInt(Constants.NumOfReviewQuestions, 0);
            }
            else if(SummaryViewModel.SelectedQuestionType == McqViewModel.QuestionType.Test)
            {
                numerator = prefs.GetInt(Constants.NumOfCorrectTestQuestions, 0);
                denominator = prefs.GetInt(Constants.NumOfIncorrectTestQuestions, 0);
                total = prefs.GetInt(Constants.NumOfTestQuestions, 0);
            }

            // Checks both a zero total and zero attempts, so neither division below can divide by
            // zero.
            if (total == 0 || numerator + denominator == 0)
            {
                _textViewPercent.Text = "0% Correct (0% attempted)";
            }
            else
            {
                // 6 correct, 2 incorrect and 10 total give round(6/8*100)=75 and
                // round(8/10*100)=80, shown as "75% Correct (80% attempted)".
                _textViewPercent.Text = string.Format("{0}% Correct ({1}% attempted)",
                        (int)System.Math.Round(((double)numerator / (numerator + denominator)) * 100), (int)System.Math.Round(((double)(numerator + denominator) / total) * 100));
            }
            

            // All three fractions are over the pool size, and skipped is the remainder: 10 - 6 - 2
            // shows "2/10".
            _textViewCorrect.Text = string.Format("{0}/{1}", numerator, total);
            _textViewIncorrect.Text = string.Format("{0}/{1}", denominator, total);
            _textViewSkipped.Text = string.Format("{0}/{1}", (total - numerator - denominator), total);
        }

        void SummaryViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ShowLoading")
            {
                FindViewById<LinearLayout>(GMAT.Android.Resource.Id.linearLayoutLoading).Visibility = SummaryViewModel.ShowLoading ? ViewStates.Visible : ViewStates.Gone;
            }
            else if (e.PropertyName == "Questions")
            {
                // A new adapter replaces the old one on every Questions change, with
                // QuestionSelected as the tap callback.
                _listViewSummary.Adapter = new SummaryListAdapter(this, SummaryViewModel.Questions, SummaryViewModel.SelectedQuestionType, QuestionSelected);
            }
        }

        /// <summary>
        /// Three-state cycle: from the summary or the detail view the button goes to the list, and
        /// from the list it goes back to the summary.
        /// </summary>
        void _buttonSwitch_Click(object sender, EventArgs e)
        {
            // Summary to list: the detail title appears and the button now offers "Summary".
            if (_linearLayoutSummary.Visibility == ViewStates.Visible)
            {
                _linearLayoutSummary.Visibility = _listViewQuestionDetail.Visibility = ViewStates.Gone;
                _listViewSummary.Visibility = ViewStates.Visible;
                _buttonSwitch.Text = "Summary";
                _textViewTitle.Visibility = ViewStates.Visible;
            }
            else if (_listViewSummary.Visibility == ViewStates.Visible)
            {
                // List to summary: the detail title is hidden and the button now offers "Detail".
                _linearLayoutSummary.Visibility = ViewStates.Visible;
                _listViewSummary.Visibility = _listViewQuestionDetail.Visibility = ViewStates.Gone;
                _buttonSwitch.Text = "Detail";
                _textViewTitle.Visibility = ViewStates.Gone;
            }
            else if (_listViewQuestionDetail.Visibility == ViewStates.Visible)
            {
                // From a single-question detail the button returns to the list, the same as from
                // the summary.
                _linearLayoutSummary.Visibility = _listViewQuestionDetail.Visibility = ViewStates.Gone;
                _listViewSummary.Visibility = ViewStates.Visible;
                _buttonSwitch.Text = "Summary";
                _textViewTitle.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Invoked by the list adapter with the tapped question, replacing the list with that
        /// question's detail.
        /// </summary>
        private void QuestionSelected(Question question)
        {
            // Wraps the question in a one-element array and passes QuestionDetailSelected as the
            // detail adapter's callback.
            _listViewQuestionDetail.Adapter = new ReviewDetailListAdapter(this, new[] { question }, QuestionDetailSelected);
            _listViewQuestionDetail.Visibility = ViewStates.Visible;
            _listViewSummary.Visibility = ViewStates.Gone;
            // With the detail visible, the next switch press takes the third branch and returns to
            // the list.
            _buttonSwitch.Text = "Back";
        }

        /// <summary>
        /// Invoked by the detail adapter; only the two list visibilities change.
        /// </summary>
        private void QuestionDetailSelected()
        {
            _listViewSummary.Visibility = ViewStates.Visible;
            _listViewQuestionDetail.Visibility = ViewStates.Gone;
        }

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

/*
 * Drives the home screen. On creation it may import the bundled question bank on a background
 * thread, then wires the menu, review, practice, help and about controls. The import runs only
 * when Constants.LastUpdateDate is later than the date saved in the settings preferences, and that
 * date is refreshed only after a successful import. Each resume reloads questions through the view
 * model and recomputes the correct and attempted percentages from counters kept in the score
 * preferences. Starting practice or review asks whether to continue when saved answers exist.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Android.Net;
using Cirrious.MvvmCross.Droid.Views;
using GMAT.Android.Views;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using GMAT.Core;
using GMAT.Core.ViewModels;
using System.ComponentModel;
using GMAT.Core.DataObjects;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;
using System.Threading;

namespace GMAT.Android.Views
{

    internal static class DensityExtensions
    {
        private static readonly DisplayMetrics displayMetrics = new DisplayMetrics();

        /// <summary>
        /// Scales by screen density and adds 0.5 before the int cast truncates, so positive results
        /// round to nearest: 3 dp at density 1.5 gives 4.5 + 0.5 = 5 px.
        /// </summary>
        public static int ToPixels(this Context ctx, int dp)
        {
            return (int)(dp * ctx.Resources.DisplayMetrics.Density + 0.5f);
        }
    }

    [Activity(Label = "Home"
        , Theme = "@android:style/Theme.NoTitleBar"
		,ScreenOrientation = ScreenOrientation.Portrait)]
    public class HomeView : MvxActivity
    {
        /// <summary>
        /// Null if the bound view model is not a HomeViewModel, and OnCreate and the click handlers
        /// dereference it without a check.
        /// </summary>
        private HomeViewModel _homeViewModel { get { return this.ViewModel as HomeViewModel; } }
        /// <summary>
        /// Its OnStartActivity and OnStopActivity calls are paired with this activity's OnStart and
        /// OnStop.
        /// </summary>
        FlurryClient client = new FlurryClient();
        /// <summary>
        /// Looked up once in OnCreate and written by CalculateScore; OnResume always follows
        /// OnCreate, so they are set by then.
        /// </summary>
        TextView _textViewPercentCorrect;
        TextView _textViewPercentAttempted;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Subscribed before the import thread starts, so the ShowLoading change it makes
            // reaches the handler that toggles the loading panel.
            _homeViewModel.PropertyChanged += _homeViewModel_PropertyChanged;

            // The saved date is written as yyyy-MM-dd below; if it is absent or does not parse,
            // TryParseExact leaves lastDate at DateTime.MinValue, which forces an import.
            ISharedPreferences preferences = GetSharedPreferences(Constants.SettingsSharedPreference, FileCreationMode.Private);
            string lastUpdateDate = preferences.GetString(Constants.LastUpdateDatePreferenceKey,string.Empty);
            DateTime lastDate = new DateTime();                     
            DateTime.TryParseExact(lastUpdateDate, "yyyy-MM-dd",CultureInfo.InvariantCulture, DateTimeStyles.None, out lastDate);
           
            // Imports only when the bundled data is newer than the last successful import, that
            // is, when the saved day is earlier than Constants.LastUpdateDate.
            if (Constants.LastUpdateDate > lastDate)
            {
                ThreadStart starter = () =>
                    {
                        _homeViewModel.ShowLoading = true;

                        try
                        {
                            // The asset holds an XML-serialized Question array; it is deserialized
                            // in one pass and handed to AddQuestions.
                            using (Stream stream = ApplicationContext.Assets.Open("Questions.txt"))
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                var deserialize = new XmlSerializer(typeof(Question[]));
                                var questions = (Question[])deserialize.Deserialize(reader);
                                _homeViewModel.AddQuestions(questions);
                            }

							// Set only after the questions were added, so a failed import leaves
							// it unchanged.
							HomeViewModel.DoNotUpdate = true;

                            // Recording today's date only on success means a failed import is
                            // retried on the next launch.
                            ISharedPreferencesEditor prefEditor = preferences.Edit();
                            prefEditor.PutString(Constants.LastUpdateDatePreferenceKey, DateTime.Today.ToString("yyyy-MM-dd"));
                            prefEditor.Commit();                          
                        }
                        catch(System.Exception)
                        {
                            // Only the failure path clears ShowLoading here; the toast goes
                            // through RunOnUiThread because this code runs on the worker thread.
                            _homeViewModel.ShowLoading = false;
                            RunOnUiThread(() => Toast.MakeText(this, "The questions could not be loaded", ToastLength.Short).Show());
                        }
                    };            

                // A plain thread keeps the asset read and XML parse off the UI thread; OnCreate
                // continues and inflates the layout without waiting.
                Thread thread = new Thread(starter);
                thread.Start();
            }

            // The FindViewById lookups below need this layout set first, or they return null.
            SetContentView(Resource.Layout.Home);
            _textViewPercentAttempted = FindViewById<TextView>(Resource.Id.textViewPercentAttempted);
            _textViewPercentCorrect = FindViewById<TextView>(Resource.Id.textViewPercentCorrect);

            var reviewView = FindViewById<TextView>(Resource.Id.textViewReview);
            reviewView.Click += reviewView_Click;

            var practiceView = FindViewById<TextView>(Resource.Id.textViewPractice);
            practiceView.Click += practiceView_Click;

            var menu = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
            View imgMenu = this.FindViewById(Resource.Id.imageViewIcon);

            // Each tap flips the FlyOutContainer between open and closed.
            imgMenu.Click += (object sender, EventArgs e) =>
            {
                menu.AnimatedOpened = !menu.AnimatedOpened;
            };

            var about= FindViewById<TextView>(Resource.Id.textViewAbout);
            about.Click += about_Click;

            var help = FindViewById<TextView>(Resource.Id.textViewHelp);
            help.Click += help_Click;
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

        protected override void OnResume()
        {
			base.OnResume();

            // Refreshing before CalculateScore means each return to this screen shows current
            // questions and percentages.
            _homeViewModel.RefreshQuestions();
            CalculateScore();
        }

        /// <summary>
        /// Opens the help page in whichever app handles ACTION_VIEW for the link; about_Click works
        /// the same way.
        /// </summary>
        void help_Click(object sender, System.EventArgs e)
        {
            var uri = global::Android.Net.Uri.Parse("http://www.examprep.example/mobile/faq.HTML");
            var intent = new Intent(Intent.ActionView, uri);
            this.StartActivity(intent);
        }

        void about_Click(object sender, EventArgs e)
        {
            var uri = global::Android.Net.Uri.Parse("http://studyportal.example/mobile/aboutus.html");
            var intent = new Intent(Intent.ActionView, uri);
            this.StartActivity(intent);
        }		

        /// <summary>
        /// Matches the property by its string name, so renaming ShowLoading in the view model
        /// silently stops this panel toggle.
        /// </summary>
        void _homeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ShowLoading")
            {
                var linearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayoutLoading);
                linearLayout.Visibility = _homeViewModel.ShowLoading ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Review needs at least one flagged question; otherwise only an error dialog is shown.
        /// </summary>
        public void reviewView_Click(object sender, EventArgs e)
        {
            if (_homeViewModel.Questions.Exists(q => q.ReviewFlaged))
            {
                // A nonzero SelectedReviewAnswerId marks a saved answer: Yes passes false to
                // continue it, No passes true, the same value used when nothing is saved.
                if (_homeViewModel.Questions.Exists(q => q.SelectedReviewAnswerId != 0))
                {
                    var alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Warning");
                    alert.SetMessage("You have saved session. Do you want to continue?");
                    alert.SetPositiveButton("Yes", (senderAlert, args) =>
                        {
                            _homeViewModel.GoToMcqReviewViewModel(false);
                        });
                    alert.SetNegativeButton("No", (senderAlert, args) =>
                        {
                            _homeViewModel.GoToMcqReviewViewModel(true);
                        });

                    alert.Show();
                }
                else
                {
                    _homeViewModel.GoToMcqReviewViewModel(true);
                }
            }
            else
            {
                var alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error");
                alert.SetMessage("You have not any flaged questions");
                alert.SetNeutralButton("Ok", (object senderAlert, DialogClickEventArgs e1) => { });
                alert.Show();
            }
        }

        public void practiceView_Click(object sender, EventArgs e)
        {
            // Same pattern as review, keyed on SelectedPracticeAnswerId, but with no
            // flagged-question precondition.
            if (_homeViewModel.Questions.Exists(q => q.SelectedPracticeAnswerId != 0))
            {
                var alert = new AlertDialog.Builder(this);
                alert.SetTitle("Warning");
                alert.SetMessage("You have saved session. Do you want to continue?");
                alert.SetPositiveButton("Yes", (senderAlert, args) =>
                    {
                        _homeViewModel.GoToMcqViewModel(false);
                    });
                alert.SetNegativeButton("No", (senderAlert, args) =>
                    {
                        _homeViewModel.GoToMcqViewModel(true);
                    });

                alert.Show();
            }
            else
            {
                _homeViewModel.GoToMcqViewModel(true);
            }
        }

        /// <summary>
        /// Sums the practice, review and test counters from the score preferences, with missing
        /// keys counting as 0.
        /// </summary>
        private void CalculateScore()
        {
            ISharedPreferences preferences = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);

            int correct = 0;
            int incorrect = 0;
            int numberOfQuestions= 0;

            correct = preferences.GetInt(Constants.NumOfCorrectPracticeQuestions, 0);
            incorrect = preferences.GetInt(Constants.NumOfIncorrectPracticeQuestions, 0);
            numberOfQuestions = preferences.GetInt(Constants.NumOfPracticeQuestions, 0);             
            correct += preferences.GetInt(Constants.NumOfCorrectReviewQuestions, 0);
            incorrect += preferences.GetInt(Constants.NumOfIncorrectReviewQuestions, 0);
            numberOfQuestions += preferences.GetInt(Constants.NumOfReviewQuestions, 0);
            correct += preferences.GetInt(Constants.NumOfCorrectTestQuestions, 0);
            incorrect += preferences.GetInt(Constants.NumOfIncorrectTestQuestions, 0);
            numberOfQuestions += preferences.GetInt(Constants.NumOfTestQuestions, 0);

            // Percent correct uses only answered questions (correct + incorrect); the guard avoids
            // dividing 0 by 0 when nothing has been answered.
            if (correct != 0 || incorrect != 0)
            {
                // Example: correct 5, incorrect 3, numberOfQuestions 20 gives 62.5, which
                // Math.Round rounds to even as 62% correct, and 8 / 20 gives 40% attempted.
                _textViewPercentCorrect.Text = string.Format("{0}% correct",  (int)System.Math.Round(((double)correct / (correct + incorrect)) * 100));
                _textViewPercentAttempted.Text = string.Format("({0}% attempted)", (int)System.Math.Round(((double)(correct + incorrect) / numberOfQuestions) * 100));
            }
            else
            {
                _textViewPercentCorrect.Text = "0% correct";
                _textViewPercentAttempted.Text = "(0% attempted)";
            }
        }
    }

}

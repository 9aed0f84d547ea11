/*
 * Drives the multiple-choice question screen. It wires five letter buttons, a flag, a next arrow
 * and two list views to an McqViewModel, and reacts to the view model's PropertyChanged
 * notifications by property name. Each new Question shows either the bare question or, when an
 * answer already exists for the current practice or review mode, the explanation with the chosen
 * and correct letters colored. Per-mode score counters live in shared preferences: OnCreate resets
 * or reads them, and the UpdateScore and ReviewFlagChanged notifications rewrite them. In test
 * mode a one-second timer starts on the first QuestionList notification and is paused between
 * OnStop and OnStart.
 */
namespace GMAT.Android.Views
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Cirrious.MvvmCross.Droid.Views;
    using GMAT.Android.Adapters;
    using GMAT.Core;
    using GMAT.Core.ViewModels;
    using global::Android.App;
    using global::Android.Content.PM;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Views;
    using global::Android.Views.Animations;
    using global::Android.Widget;
    using System.Timers;

	[Activity(Label = "Mcq", Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class McqView : MvxActivity
	{
		private LinearLayout _linearLayoutMenu;
		/// <summary>
		/// _listViewQuestionItems is the list on screen. _listViewQuestionItems1 receives each new
		/// adapter first, and the on-screen list takes that adapter only when the slide-out
		/// animation ends.
		/// </summary>
		private ListView _listViewQuestionItems;
		private ListView _listViewQuestionItems1;
		private Animation _animationTranslateOut;
		/// <summary>
		/// True while the current question shows its explanation; answer taps are ignored while it
		/// is set.
		/// </summary>
		private bool _explanationShown = false;
		/// <summary>
		/// Makes the QuestionList handler apply the min and max settings and start the test timer
		/// only on the first notification.
		/// </summary>
		private bool _isMinMaxSetted = false;
		private ImageView _imageViewA;
		private ImageView _imageViewB;
		private ImageView _imageViewC;
		private ImageView _imageViewD;
		private ImageView _imageViewE;
		private ImageView _imageViewArrow;
		private ImageView _imageViewMenu;
		private ImageView _imageViewFlag;
		private TextView _textViewPercent;
		/// <summary>
		/// Stays null outside test mode and until the first QuestionList notification, which is why
		/// OnStart and OnStop check it before use.
		/// </summary>
		private Timer _timer;
		private FlurryClient client = new FlurryClient();
		/// <summary>
		/// Casts the bound ViewModel on every access; binding any other type makes this throw
		/// InvalidCastException.
		/// </summary>
		public McqViewModel McqViewModel { get { return (McqViewModel)ViewModel; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Mcq);
			// Every screen update flows from this handler, so the view fields below must be set
			// before the view model raises its first Question or QuestionList change.
			McqViewModel.PropertyChanged += _mcqViewModel_PropertyChanged;
			_listViewQuestionItems = FindViewById<ListView>(Resource.Id.listViewMcq);
			_listViewQuestionItems1 = FindViewById<ListView>(Resource.Id.lisViewMcq1);
			_linearLayoutMenu = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenu);
			_textViewPercent = FindViewById<TextView>(Resource.Id.textViewScore);
			_textViewPercent.Text = string.Empty;

			_imageViewA = FindViewById<ImageView>(Resource.Id.imageViewA);
			_imageViewB = FindViewById<ImageView>(Resource.Id.imageViewB);
			_imageViewC = FindViewById<ImageView>(Resource.Id.imageViewC);
			_imageViewD = FindViewById<ImageView>(Resource.Id.imageViewD);
			_imageViewE = FindViewById<ImageView>(Resource.Id.imageViewE);
			_imageViewArrow = FindViewById<ImageView>(Resource.Id.imageViewArrow);
			_imageViewMenu = FindViewById<ImageView>(Resource.Id.imageViewMenu);
			_imageViewFlag = FindViewById<ImageView>(Resource.Id.imageViewFlag);
			// All five letters share one handler, which maps the sender back to an answer
			// position.
			_imageViewA.Click += _imageViewAnswer_Click;
			_imageViewB.Click += _imageViewAnswer_Click;
			_imageViewC.Click += _imageViewAnswer_Click;
			_imageViewD.Click += _imageViewAnswer_Click;
			_imageViewE.Click += _imageViewAnswer_Click;
			_imageViewFlag.Click += _imageViewFlag_Click;

			_imageViewArrow.Click += imageViewArrowClick;

			// One animation instance is reused for every question change; its end handler swaps
			// the adapters.
			_animationTranslateOut = AnimationUtils.LoadAnimation(this, Resource.Animation.translateOut);
			_animationTranslateOut.AnimationEnd += _animationTranslateOut_AnimationEnd;

			_imageViewMenu.Click += _imageViewMenu_Click;
			_linearLayoutMenu.Click += _linearLayoutMenu_Click;

			var menu = FindViewById<FlyOutContainer>(Resource.Id.layout2);
			var button = this.FindViewById(Resource.Id.barImageButton);

			// Toggles the fly-out menu. timer_Elapsed reads the same container to decide whether
			// to redraw the clock.
			button.Click += (sender, e) =>
			{
				menu.AnimatedOpened = !menu.AnimatedOpened;
			};
			var about = FindViewById<TextView>(Resource.Id.aboutTextView);
			var help = FindViewById<TextView>(Resource.Id.helpTextView);
			about.Click += about_Click;
			help.Click += help_Click;



			// In test mode the flag is hidden by setting its alpha to zero, not by changing its
			// visibility, and disabled so that a tap where it stands doesn't toggle it.
			if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Test)
			{
				_imageViewFlag.Alpha = 0.0f;
				_imageViewFlag.Enabled = false;
			}

			// Each mode keeps its own four counters. With ResetSession the current mode's counters
			// are zeroed and the local totals stay 0; otherwise the stored correct and incorrect
			// counts seed the percentage.
			var sharedPreferences = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);
			int numOfCorrect = 0;
			int numOfIncorrect = 0;

			var editor = sharedPreferences.Edit();
			if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice)
			{
				if (McqViewModel.ResetSession)
				{
					editor.PutInt(Constants.NumOfPracticeQuestions, 0);
					editor.PutInt(Constants.NumOfAnsweredPracticeQuestions, 0);
					editor.PutInt(Constants.NumOfCorrectPracticeQuestions, 0);
					editor.PutInt(Constants.NumOfIncorrectPracticeQuestions, 0);
					editor.Commit();
				}
				else
				{
					numOfCorrect = sharedPreferences.GetInt(Constants.NumOfCorrectPracticeQuestions, 0);
					numOfIncorrect = sharedPreferences.GetInt(Constants.NumOfIncorrectPracticeQuestions, 0);
				}
			}
			else if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review)
			{
				if (McqViewModel.ResetSession)
				{
					editor.PutInt(Constants.NumOfReviewQuestions, 0);
					editor.PutInt(Constants.NumOfAnsweredReviewQuestions, 0);
					editor.PutInt(Constants.NumOfCorrectReviewQuestions, 0);
					editor.PutInt(Constants.NumOfIncorrectReviewQuestions, 0);
					editor.Commit();
				}
				else
				{
					numOfCorrect = sharedPreferences.GetInt(Constants.NumOfCorrectReviewQuestions, 0);
					numOfIncorrect = sharedPreferences.GetInt(Constants.NumOfIncorrectReviewQuestions, 0);
				}
			}
			else if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Test)
			{
				if (McqViewModel.ResetSession)
				{
					editor.PutInt(Constants.NumOfTestQuestions, 0);
					editor.PutInt(Constants.NumOfAnsweredTestQuestions, 0);
					editor.PutInt(Constants.NumOfCorrectTestQuestions, 0);
					editor.PutInt(Constants.NumOfIncorrectTestQuestions, 0);
					editor.Commit();
				}
				else
				{
					numOfCorrect = sharedPreferences.GetInt(Constants.NumOfCorrectTestQuestions, 0);
					numOfIncorrect = sharedPreferences.GetInt(Constants.NumOfIncorrectTestQuestions, 0);
				}
			}

			// Both counts being zero would divide by zero, so 0% is shown directly. Otherwise 3
			// correct and 1 incorrect give 3 / 4 * 100 = 75, shown as 75%. Math.Round rounds
			// halves to even, so 1 correct of 8 gives 12.5 and shows 12%.
			if(numOfIncorrect == 0 && numOfCorrect == 0)
				_textViewPercent.Text = "0%";
			else
				_textViewPercent.Text = string.Format ("{0}%", (int)Math.Round (((double)numOfCorrect / (numOfIncorrect + numOfCorrect)) * 100.0));
		}

		protected override void OnStart()
		{
			base.OnStart();
			client.OnStartActivity(this);
			// The test timer stops while the screen is stopped and runs on when it comes back.
			if (_timer != null)
				_timer.Start();
		}

		protected override void OnStop()
		{
			base.OnStop();	
			client.OnStopActivity(this);
			if (_timer != null)
				_timer.Stop();
		}

		/// <summary>
		/// An empty override that never calls base, so the back button does nothing on this screen.
		/// </summary>
		public override void OnBackPressed()
		{
		}

		private void help_Click(object sender, EventArgs e)
		{
			// Opens the help page in whichever app handles a view intent for a web address; the
			// about handler below works the same way.
			Intent intent = new Intent (Intent.ActionView, global::Android.Net.Uri.Parse("http://www.examprep.example/mobile/faq.HTML"));
			StartActivity (intent);
		}

		private void about_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent (Intent.ActionView, global::Android.Net.Uri.Parse("http://studysite.example/mobile/aboutus.html"));
			StartActivity (intent);
		}

		private void _linearLayoutMenu_Click(object sender, EventArgs e)
		{
			_linearLayoutMenu.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// The menu image toggles the menu layout, and tapping the open layout itself hides it
		/// again.
		/// </summary>
		private void _imageViewMenu_Click(object sender, EventArgs e)
		{
			_linearLayoutMenu.Visibility = _linearLayoutMenu.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
		}

		/// <summary>
		/// Colors the letters after an answer. All letters are reset to unfilled, the chosen letter
		/// is set dark, then the correct letter is set green, so a correct choice ends up green
		/// because it is set last. The chosen answer is SelectedPracticeAnswer in practice mode and
		/// SelectedReviewAnswer otherwise. The handler calls this only when that answer is
		/// non-null. Enabling the arrow lets the user move on.
		/// </summary>
		private void ShowExplanation()
		{
			_imageViewFlag.SetImageResource(McqViewModel.Question.ReviewFlaged ? Resource.Drawable.FlagYellow : Resource.Drawable.FlagGrey);
			_imageViewArrow.Alpha = 1.0f;
			_imageViewArrow.Enabled = true;

			ResetAllAnswers();

			var answer = McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice ? McqViewModel.Question.SelectedPracticeAnswer.Title : McqViewModel.Question.SelectedReviewAnswer.Title;
			// A title outside A to E leaves every letter unfilled.
			switch (answer)
			{
				case "A":
					_imageViewA.SetImageResource(Resource.Drawable.List_Dark_A_W);
					break;
				case "B":
					_imageViewB.SetImageResource(Resource.Drawable.List_Dark_B_W);
					break;
				case "C":
					_imageViewC.SetImageResource(Resource.Drawable.List_Dark_C_W);
					break;
				case "D":
					_imageViewD.SetImageResource(Resource.Drawable.List_Dark_D_W);
					break;
				case "E":
					_imageViewE.SetImageResource(Resource.Drawable.List_Dark_E_W);
					break;
			}

			switch (McqViewModel.Question.CorrectAnswer.Title)
			{
				case "A":
					_imageViewA.SetImageResource(Resource.Drawable.List_Green_A_w);
					break;
				case "B":
					_imageViewB.SetImageResource(Resource.Drawable.List_Green_B_w);
					break;
				case "C":
					_imageViewC.SetImageResource(Resource.Drawable.List_Green_C_w);
					break;
				case "D":
					_imageViewD.SetImageResource(Resource.Drawable.List_Green_D_w);
					break;
				case "E":
					_imageViewE.SetImageResource(Resource.Drawable.List_Green_E_w);
					break;
			}
			// The new adapter goes on the staging list first; the visible list picks it up when
			// the animation started on the next line ends.
			_listViewQuestionItems1.Adapter = new ExplanationListAdapter(this, McqViewModel.Question);
			_listViewQuestionItems.StartAnimation(_animationTranslateOut);
			_explanationShown = true;
		}

		/// <summary>
		/// Shows an unanswered question. The arrow is hidden and disabled until an explanation is
		/// shown, the letters are reset, and letter views beyond the answer count are hidden.
		/// </summary>
		private void ShowQuestion()
		{
			_imageViewFlag.SetImageResource(McqViewModel.Question.ReviewFlaged ? Resource.Drawable.FlagYellow : Resource.Drawable.FlagGrey);
			_imageViewArrow.Alpha = 0.0f;
			_imageViewArrow.Enabled = false;

			ResetAllAnswers();

			// With 2 answers only A and B remain, with 3 A to C, and with 4 A to D. Any other
			// count leaves all five visible, as ResetAllAnswers left them.
			var count = McqViewModel.Question.Answers.Count();
			switch (count)
			{
				case 2:
					_imageViewC.Visibility = _imageViewD.Visibility = _imageViewE.Visibility = ViewStates.Gone;
					break;
				case 3:
					_imageViewD.Visibility = _imageViewE.Visibility = ViewStates.Gone;
					break;
				case 4:
					_imageViewE.Visibility = ViewStates.Gone;
					break;
			}

			_listViewQuestionItems1.Adapter = new QuestionListAdapter(this, McqViewModel.Question);
			_listViewQuestionItems.StartAnimation(_animationTranslateOut);
			_explanationShown = false;
		}

		/// <summary>
		/// Also makes C, D and E visible again. This undoes the previous question's hiding before
		/// ShowQuestion applies the new count.
		/// </summary>
		private void ResetAllAnswers()
		{
			_imageViewA.SetImageResource(Resource.Drawable.List_NoFill_A_W);
			_imageViewB.SetImageResource(Resource.Drawable.List_NoFill_B_W);
			_imageViewC.SetImageResource(Resource.Drawable.List_NoFill_C_W);
			_imageViewD.SetImageResource(Resource.Drawable.List_NoFill_D_W);
			_imageViewE.SetImageResource(Resource.Drawable.List_NoFill_E_W);
			_imageViewC.Visibility = _imageViewD.Visibility = _imageViewE.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Nothing happens before the first question arrives. In review mode, unflagging needs
		/// confirmation and, once confirmed, moves on to the next question. In other modes the flag
		/// toggles at once. Either way the icon is refreshed from ReviewFlaged after ToggleFlag.
		/// </summary>
		private void _imageViewFlag_Click(object sender, EventArgs e)
		{
			if (McqViewModel.Question == null)
				return;
			if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review)
			{
				var builder = new AlertDialog.Builder(this);
				builder.SetTitle("Warning");
				builder.SetMessage("Do you want to unflag the question?");
				builder.SetPositiveButton("Yes", (s, pea) =>
				{
					McqViewModel.ToggleFlag();
					_imageViewFlag.SetImageResource(McqViewModel.Question.ReviewFlaged ? Resource.Drawable.FlagYellow : Resource.Drawable.FlagGrey);
					McqViewModel.NextQuestion();
				});
				builder.SetNegativeButton("No", (s, pea) => { });
				builder.Show();
				return;
			}
			McqViewModel.ToggleFlag();
			_imageViewFlag.SetImageResource(McqViewModel.Question.ReviewFlaged ? Resource.Drawable.FlagYellow : Resource.Drawable.FlagGrey);
		}

		private void _imageViewAnswer_Click(object sender, EventArgs e)
		{
			// Once the explanation is shown, or when there is no question, taps on the letters are
			// ignored, so the answer cannot be changed from here.
			if (!_explanationShown && McqViewModel.Question != null)
			{
				// Letters map to Answers by position, A to index 0 through E to index 4.
				// ShowQuestion sets letters beyond the answer count to Gone, so those views
				// receive no taps.
				if (sender.Equals(_imageViewA))
					McqViewModel.SelectedAnswer(McqViewModel.Question.Answers[0]);
				else if (sender.Equals(_imageViewB))
					McqViewModel.SelectedAnswer(McqViewModel.Question.Answers[1]);
				else if (sender.Equals(_imageViewC))
					McqViewModel.SelectedAnswer(McqViewModel.Question.Answers[2]);
				else if (sender.Equals(_imageViewD))
					McqViewModel.SelectedAnswer(McqViewModel.Question.Answers[3]);
				else if (sender.Equals(_imageViewE))
					McqViewModel.SelectedAnswer(McqViewModel.Question.Answers[4]);
			}
		}

		private void UpdateTimerText(){
			var textQuestionTimer = FindViewById<TextView>(Resource.Id.textViewQuestionTimer);
			textQuestionTimer.Text = McqViewModel.TimerStr;
		}

		/// <summary>
		/// Dispatches on the changed property name; names not handled here are ignored.
		/// </summary>
		private void _mcqViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("Question"))
			{
				// An answer already given in the current mode leads to the explanation. Test mode
				// always goes to ShowQuestion, since neither check covers it.
				if ((McqViewModel.Question.SelectedPracticeAnswer != null && McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice)
					||
					(McqViewModel.Question.SelectedReviewAnswer != null && McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review))
				{
					ShowExplanation();
					return;
				}
				ShowQuestion();
			}
			else if (e.PropertyName.Equals("Correct"))
			{
				// Shows a short toast each time the view model raises Correct.
				Toast.MakeText(this, "Correct", ToastLength.Short).Show();
			}
			else if (e.PropertyName == "ShowLoading")
			{
				var linearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayout);
				linearLayout.Visibility = McqViewModel.ShowLoading ? ViewStates.Visible : ViewStates.Gone;
			}
			else if (e.PropertyName == "QuestionList")
			{
				// Only the first list notification reads MinNum and MaxNum. They are stored as
				// floats and the int cast truncates, so 12.9 becomes 12, and a missing value
				// becomes 0. Test mode then starts a timer that fires every 1000 ms.
				if (_isMinMaxSetted == false)
				{
					_isMinMaxSetted = true;
					var settingSharedPreferences = GetSharedPreferences(Constants.SettingsSharedPreference, FileCreationMode.Private);
					var minValue = (int)settingSharedPreferences.GetFloat("MinNum", 0.0f);
					var maxValue = (int)settingSharedPreferences.GetFloat("MaxNum", 0.0f);
					McqViewModel.SetMinMaxValues(minValue , maxValue);
					if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Test)
					{
						_timer = new Timer(1000.0);
						_timer.Elapsed += timer_Elapsed;
						_timer.Start();
					}
				}
			}
			else if (e.PropertyName == "UpdateScore")
			{
				// Adds one to the current mode's correct or incorrect count on top of the stored
				// value. It also records the list size and, as the answered count, the current
				// question's index plus one, so the third question (index 2) stores 3. The mode's
				// selected answer must be non-null here.
				var sharedPreferences = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);
				var editor = sharedPreferences.Edit();

				int numOfCorrect = 0;
				int numOfIncorrect = 0;

				if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice)
				{
					editor.PutInt(Constants.NumOfPracticeQuestions, McqViewModel.QuestionList.Count);
					editor.PutInt(Constants.NumOfAnsweredPracticeQuestions, McqViewModel.QuestionList.IndexOf(McqViewModel.Question) + 1);
					numOfCorrect = sharedPreferences.GetInt(Constants.NumOfCorrectPracticeQuestions, 0) + (McqViewModel.Question.SelectedPracticeAnswer.Correct ? 1 : 0);
					numOfIncorrect = sharedPreferences.GetInt(Constants.NumOfIncorrectPracticeQuestions, 0) + (McqViewModel.Question.SelectedPracticeAnswer.Correct ? 0 : 1);
					editor.PutInt(Constants.NumOfCorrectPracticeQuestions, numOfCorrect);
					editor.PutInt(Constants.NumOfIncorrectPracticeQuestions, numOfIncorrect);
					editor.Commit();
				}
				else if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review)
				{
					editor.PutInt(Constants.NumOfReviewQuestions, McqViewModel.QuestionList.Count);
					editor.PutInt(Constants.NumOfAnsweredReviewQuestions, McqViewModel.QuestionList.IndexOf(McqViewModel.Question) + 1);
					numOfCorrect = sharedPreferences.GetInt(Constants.NumOfCorrectReviewQuestions, 0) + (McqViewModel.Question.SelectedReviewAnswer.Correct ? 1 : 0);
					numOfIncorrect = sharedPreferences.GetInt(Constants.NumOfIncorrectReviewQuestions, 0) + (McqViewModel.Question.SelectedReviewAnswer.Correct ? 0 : 1);
					editor.PutInt(Constants.NumOfCorrectReviewQuestions, numOfCorrect);
					editor.PutInt(Constants.NumOfIncorrectReviewQuestions, numOfIncorrect);
					editor.Commit();
				}
				else if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Test)
				{
					editor.PutInt(Constants.NumOfTestQuestions, McqViewModel.QuestionList.Count);
					editor.PutInt(Constants.NumOfAnsweredTestQuestions, McqViewModel.QuestionList.IndexOf(McqViewModel.Question) + 1); 
					// The test branch has no commit of its own; the shared Commit below persists
					// it.
					numOfCorrect = sharedPreferences.GetInt(Constants.NumOfCorrectTestQuestions, 0) + (McqViewModel.Question.SelectedTestAnswer.Correct ? 1 : 0);
					numOfIncorrect = sharedPreferences.GetInt(Constants.NumOfIncorrectTestQuestions, 0) + (McqViewModel.Question.SelectedTestAnswer.Correct ? 0 : 1);
					editor.PutInt(Constants.NumOfCorrectTestQuestions, numOfCorrect);
					editor.PutInt(Constants.NumOfIncorrectTestQuestions, numOfIncorrect);
				}

				// Only practice and review refresh the percentage; test mode keeps the text set in
				// OnCreate. For example, 2 correct and 2 incorrect stored plus a new correct
				// answer give 3 / 5 * 100 = 60%.
				if (McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Practice || McqViewModel.SelectedQuestionType == McqViewModel.QuestionType.Review)
					_textViewPercent.Text = string.Format("{0}%", (int)Math.Round(((double)numOfCorrect / (numOfIncorrect + numOfCorrect)) * 100.0));

				editor.Commit();
			}
			else if (e.PropertyName == "ReviewFlagChanged")
			{
				//Update number - flagged
				var sharedPreferences = GetSharedPreferences(Constants.ScoreSharedPreference, FileCreationMode.Private);
				var editor = sharedPreferences.Edit();
				int numOfReview = sharedPreferences.GetInt(Constants.NumOfReviewQuestions, 0);
				int numOfAnsweredReview = sharedPreferences.GetInt(Constants.NumOfAnsweredReviewQuestions, 0);
				int numOfCorrectReview = sharedPreferences.GetInt(Constants.NumOfCorrectReviewQuestions, 0);
				int numOfIncorrectReview = sharedPreferences.GetInt(Constants.NumOfIncorrectReviewQuestions, 0);
				// When the question is flagged and ReviewFlagChanged is false, it is taken out of
				// the review totals. Total and answered each drop by one, and the correct or
				// incorrect count also drops if a review answer was recorded. When the question is
				// unflagged and ReviewFlagChanged is true, only the total rises. Any other
				// combination writes the values back unchanged.
				if (McqViewModel.Question.ReviewFlaged && !McqViewModel.ReviewFlagChanged)
				{
					numOfReview--;
					numOfAnsweredReview--;
					if (McqViewModel.Question.SelectedReviewAnswer != null)
					{
						if (McqViewModel.Question.SelectedReviewAnswer.Correct)
							numOfCorrectReview--;
						else
							numOfIncorrectReview--;				
					}

				}
				else if (!McqViewModel.Question.ReviewFlaged && McqViewModel.ReviewFlagChanged)
				{
					numOfReview++;
				}
				editor.PutInt(Constants.NumOfReviewQuestions, numOfReview);
				editor.PutInt(Constants.NumOfAnsweredReviewQuestions, numOfAnsweredReview);
				editor.PutInt(Constants.NumOfCorrectReviewQuestions, numOfCorrectReview);
				editor.PutInt(Constants.NumOfIncorrectReviewQuestions, numOfIncorrectReview);
				editor.Commit();
			}
		}

		/// <summary>
		/// Gives the visible list the adapter prepared on the staging list, so the question or
		/// explanation content changes only after the slide-out finishes.
		/// </summary>
		private void _animationTranslateOut_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
		{
			_listViewQuestionItems.Adapter = _listViewQuestionItems1.Adapter;
		}

		/// <summary>
		/// The arrow is enabled only while an explanation shows, and it does nothing before a
		/// question exists.
		/// </summary>
		private void imageViewArrowClick(object sender, EventArgs e)
		{
			if (McqViewModel.Question != null)
				McqViewModel.NextQuestion();
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so the label is written
		/// through RunOnUiThread. TimerTick runs on every tick, but the label is redrawn only while
		/// the menu reports neither opened nor isTracking.
		/// </summary>
		void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			McqViewModel.TimerTick();
			var menu = FindViewById<FlyOutContainer>(Resource.Id.layout2);
			if (!menu.opened && !menu.isTracking) {
				RunOnUiThread (() => {
					var textQuestionTimer = FindViewById<TextView> (Resource.Id.textViewQuestionTimer);
					textQuestionTimer.Text = McqViewModel.TimerStr;

				});
			}
		}
	}
}

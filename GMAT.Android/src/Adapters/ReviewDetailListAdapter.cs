/*
 * Shows a list of questions for review. Each row has a numbered heading, the question text, an
 * "Explanation" label, the explanation, and the correct answer's title and content. Rows reuse
 * convertView when the list supplies one. A tap on any of the six text views runs one callback
 * with no argument, so the receiver is not told which question was tapped. The adapter keeps its
 * own list copied from the array it was given.
 */
using System.Collections.Generic;
using GMAT.Core.DataObjects;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using GMAT.Android.Views;

namespace GMAT.Android.Adapters
{
	public class ReviewDetailListAdapter : BaseAdapter<Question>
	{
		List<Question> _questions;
		Activity _activity;
		System.Action _questionSelected;

		public ReviewDetailListAdapter(Activity activity, Question[] questions, System.Action questionSelected)
		{
			_questionSelected = questionSelected;
			_activity = activity;
			// The list constructor copies the array's elements. Replacing entries in the caller's
			// array later does not change the rows, and a null array throws ArgumentNullException.
			_questions = new List<Question>(questions);
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override Question this[int position]
		{
			get
			{
				return _questions[position];
			}
		}

		public override int Count
		{
			get
			{
				return _questions.Count;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var question = _questions [position];
			// Inflating with the parent and false applies the parent's layout parameters without
			// attaching the view, which leaves the list to add it itself.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ReviewDetailItemLayout, parent, false);
			TextView textViewQuestionLabel = view.FindViewById<TextView> (Resource.Id.TextViewQuestionNumber);
			TextView textViewQuestion = view.FindViewById <TextView>(Resource.Id.TextViewQuestion);
			TextView textViewExplanation = view.FindViewById<TextView> (Resource.Id.TextViewExplanation);
			TextView textExplanation = view.FindViewById<TextView> (Resource.Id.TextViewExplanationContent);
			TextView textViewTitle = view.FindViewById<TextView>(Resource.Id.TextViewAnswerTitle);
			TextView textViewContent = view.FindViewById<TextView>(Resource.Id.TextViewAnswerContent);
			// Only the four HTML-rendered views get LinkMovementMethod; the answer title and
			// content are plain text.
			textViewQuestionLabel.MovementMethod = textViewQuestion.MovementMethod = 
				textViewExplanation.MovementMethod = textExplanation.MovementMethod = 
				LinkMovementMethod.Instance;
			// QuestionNumber 7 renders as a bold, underlined "Question 7:".
			textViewQuestionLabel.TextFormatted = Html.FromHtml(string.Format("<b><u>Question {0}:</u></b>", question.QuestionNumber));
			textViewQuestion.TextFormatted = Html.FromHtml (question.QuestionText);
			textViewExplanation.TextFormatted = Html.FromHtml("<b><u>Explanation:</u></b>");
			textExplanation.TextFormatted = Html.FromHtml (question.Explanation);
			// The correct answer's title is wrapped in parentheses, so a title of B shows as
			// "(B)".
			textViewTitle.Text = string.Format("({0})", question.CorrectAnswer.Title);
			textViewContent.Text = question.CorrectAnswer.Content;
			// A recycled view may already hold question_Click. Removing it first keeps one tap
			// from running the callback several times.
			textViewQuestionLabel.Click -= question_Click;
			textViewQuestion.Click -= question_Click;
			textViewExplanation.Click -= question_Click;
			textExplanation.Click -= question_Click;
			textViewTitle.Click -= question_Click;
			textViewContent.Click -= question_Click;
			textViewQuestionLabel.Click += question_Click;
			textViewQuestion.Click += question_Click;
			textViewExplanation.Click += question_Click;
			textExplanation.Click += question_Click;
			textViewTitle.Click += question_Click;
			textViewContent.Click += question_Click;
			return view;
		}

		void question_Click(object sender, System.EventArgs e)
		{
			// With no callback, taps do nothing.
			if (_questionSelected != null)
				_questionSelected ();
		}
	}
}

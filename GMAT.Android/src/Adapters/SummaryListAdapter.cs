/*
 * Shows each question's number with a marker icon that reflects the answer chosen in the current
 * mode (practice, review or test). The marker comes from comparing that mode's selected answer id
 * with the correct one. Questions without answers are loaded through the activity's
 * SummaryViewModel when their row is first drawn. Tapping the number or the icon passes the
 * question to the callback, found by the row position stored in each view's Tag.
 */
using GMAT.Core.DataObjects;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.App;
using GMAT.Android.Views;
using GMAT.Core.ViewModels;

namespace GMAT.Android.Adapters
{
	public class SummaryListAdapter : BaseAdapter<Question>
	{
		List<Question> _questions;
		SummaryView _activity;
		McqViewModel.QuestionType _type;
		System.Action<Question> _selectedQuestion;

		public SummaryListAdapter(SummaryView activity, List<Question> questions, McqViewModel.QuestionType type, System.Action<Question> selectedQuestion)
		{
			_selectedQuestion = selectedQuestion;
			_type = type;
			_activity = activity;
			// A null list gives an empty adapter; otherwise the adapter works on its own copy.
			if (questions != null) _questions = new List<Question>(questions);
			else _questions = new List<Question>();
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
			var question = _questions[position];

			// Answers are loaded on demand. Drawing a row can therefore call into the view model,
			// and it does so again whenever the question still has no answers.
			if (question.Answers == null || question.Answers.Count == 0)
			{
				_activity.SummaryViewModel.LoadAnswers(question);
			} 

			View view = _activity.LayoutInflater.Inflate(Resource.Layout.SummaryQuestionLayout, null);
			TextView textIndex = view.FindViewById<TextView>(Resource.Id.TextViewQuestionNumber);
			ImageView imageCheck = view.FindViewById<ImageView>(Resource.Id.IconMarkerCheck);
			textIndex.Text = question.QuestionNumber.ToString();
			imageCheck.Tag = textIndex.Tag = (Java.Lang.Object)position;

			// Only a mismatch gets an icon, and a correct answer keeps the layout's own image. For
			// example, in Practice with correct id 12, a selection of 0 shows the exclamation mark
			// and a selection of 9 shows the cross.
			if (question.CorrectAnswerId != question.SelectedPracticeAnswerId && _type == McqViewModel.QuestionType.Practice)
			{
				if (question.SelectedPracticeAnswerId == 0)
				{
					imageCheck.SetImageResource(Resource.Drawable.exclamation_mark);
				} 
				else
				{
					imageCheck.SetImageResource(Resource.Drawable.cross_mark);
				}
			} 
			else if (question.CorrectAnswerId != question.SelectedReviewAnswerId && _type == McqViewModel.QuestionType.Review)
			{
				if (question.SelectedReviewAnswerId == 0)
				{
					imageCheck.SetImageResource(Resource.Drawable.exclamation_mark);
				} 
				else
				{
					imageCheck.SetImageResource(Resource.Drawable.cross_mark);
				}
			} 
			else if (question.CorrectAnswerId != question.SelectedTestAnswerId && _type == McqViewModel.QuestionType.Test)
			{
				// Test mode treats -1 as unanswered, whereas practice and review use 0. In test
				// mode a stored 0 therefore shows the cross.
				if (question.SelectedTestAnswerId == -1)
				{
					imageCheck.SetImageResource(Resource.Drawable.exclamation_mark);
				} 
				else
				{
					imageCheck.SetImageResource(Resource.Drawable.cross_mark);
				}
			}

			imageCheck.Click -= question_Click;
			textIndex.Click -= question_Click;
			imageCheck.Click += question_Click;
			textIndex.Click += question_Click;
			return view;
		}

		void question_Click(object sender, System.EventArgs e)
		{
			// The Tag holds the row position, which is also the index into _questions.
			int index = System.Convert.ToInt32 (((View)sender).Tag.ToString ());
			// With no callback, taps are ignored.
			if (_selectedQuestion != null)
				_selectedQuestion (_questions [index]);
		}
	}
}

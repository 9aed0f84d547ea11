/*
 * Fills a list for one question's explanation screen: row 0 shows the explanation, row 1 shows the
 * question text, and each row after that shows one answer. Every row is built from a freshly
 * inflated layout, and row positions map to answers by subtracting the two header rows.
 */
using GMAT.Core.DataObjects;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Text;
using Android.Text.Method;
using GMAT.Android.Views;
using GMAT.Core;

namespace GMAT.Android.Adapters
{
	public class ExplanationListAdapter : BaseAdapter<Answer>
	{
		Question _question;
		McqView _activity;

		public ExplanationListAdapter(McqView activity, Question question)
		{
			_activity = activity;
			_question = question;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override Answer this[int position]
		{
			get
			{
				// Only positions 2 and above map to an answer, so position 2 returns Answers[0]
				// and position 4 returns Answers[2].
				return _question.Answers [position - 2];
			}
		}

		public override int Count
		{
			get
			{
				// The two header rows come before the answers, so 5 answers give 7 rows.
				return _question.Answers.Count + 2;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (position == 0)
			{
				View view = _activity.LayoutInflater.Inflate (Resource.Layout.ReviewTopComponent, null);
				// The explanation is parsed as HTML, and LinkMovementMethod on the next line makes
				// any links in it respond to taps.
				view.FindViewById<TextView>(Resource.Id.TextViewExplanation).TextFormatted = Html.FromHtml(_question.Explanation);
				view.FindViewById<TextView>(Resource.Id.TextViewExplanation).MovementMethod = LinkMovementMethod.Instance;
				return view;
			}

			if (position == 1)
			{
				View view = _activity.LayoutInflater.Inflate (Resource.Layout.McqQuestion, null);
				view.FindViewById<TextView>(Resource.Id.questionView).TextFormatted = Html.FromHtml(_question.QuestionText);
				view.FindViewById<TextView>(Resource.Id.questionView).MovementMethod = LinkMovementMethod.Instance;
				return view;
			}

			var item = _activity.LayoutInflater.Inflate(Resource.Layout.AnswerLayout, null);
			TextView textViewTitle = item.FindViewById<TextView>(Resource.Id.TextViewTitle);
			TextView textViewContent = item.FindViewById<TextView>(Resource.Id.TextViewContent);
			// Both text views carry the row position as their Tag.
			textViewTitle.Tag = textViewContent.Tag = (Java.Lang.Object)position;

			textViewTitle.Text = _question.Answers [position - 2].Title;
			textViewContent.TextFormatted = Html.FromHtml(_question.Answers[position - 2].Content);
			textViewContent.MovementMethod = LinkMovementMethod.Instance;
			return item;
		}

		void textViewItem_Click(object sender, System.EventArgs e)
		{

		}
	}
}

/*
 * Fills a list with the question text in row 0 and one answer per following row. Tapping an
 * answer's title or content passes that answer to the activity's McqViewModel. The row position is
 * stored in each view's Tag so the click handler can find the answer again.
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
	public class QuestionListAdapter : BaseAdapter<Answer>
	{
		Question _question;
		McqView _activity;

		public QuestionListAdapter(McqView activity, Question question)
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
				// A single header row comes first, so position 1 returns Answers[0].
				return _question.Answers [position - 1];
			}
		}

		public override int Count
		{
			get
			{
				// With 4 answers there are 5 rows, the question plus one per answer.
				return _question.Answers.Count + 1;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (position == 0)
			{
				View view = _activity.LayoutInflater.Inflate (Resource.Layout.McqQuestion, null);
				view.FindViewById<TextView>(Resource.Id.questionView).TextFormatted = Html.FromHtml(_question.QuestionText);
				view.FindViewById<TextView>(Resource.Id.questionView).MovementMethod = LinkMovementMethod.Instance;
				return view;
			}

			var item = _activity.LayoutInflater.Inflate(Resource.Layout.AnswerLayout, null);

			TextView textViewTitle = item.FindViewById<TextView>(Resource.Id.TextViewTitle);
			TextView textViewContent = item.FindViewById<TextView>(Resource.Id.TextViewContent);
			textViewTitle.Tag = textViewContent.Tag = (Java.Lang.Object)position;

			textViewTitle.Text = _question.Answers [position - 1].Title;
			textViewContent.TextFormatted = Html.FromHtml(_question.Answers[position - 1].Content);
			textViewContent.MovementMethod = LinkMovementMethod.Instance;

			// Removing the handler before adding it keeps one subscription per view, so a single
			// tap selects the answer once.
			textViewTitle.Click -= textViewItem_Click;
			textViewContent.Click -= textViewItem_Click;

			textViewTitle.Click += textViewItem_Click;
			textViewContent.Click += textViewItem_Click;
			return item;
		}

		void textViewItem_Click(object sender, System.EventArgs e)
		{
			// The Tag is turned back into the row position, and one is subtracted for the header
			// row, so a tag of 3 selects Answers[2].
			Answer answer = _question.Answers [System.Convert.ToInt32 (((TextView)sender).Tag.ToString()) - 1];
			_activity.McqViewModel.SelectedAnswer (answer);
		}
	}
}

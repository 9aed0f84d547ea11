/*
 * Defines QuestionList, a bare array holder, and Question, the SQLite row for one question with
 * its list of answers. Question keeps a separate selected-answer id for each mode (practice,
 * review, test). Each matching Selected...Answer property looks that id up in Answers and returns
 * null when none matches, as with the 0 that DataService.ResetQuestions writes. Properties marked
 * Ignore are computed on read rather than stored as columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;
using SQLiteNetExtensions.Attributes;

namespace GMAT.Core.DataObjects
{
	public class QuestionList
	{
		public Question[] Questions { get; set; }
	}

	public class Question : MvxNotifyPropertyChanged
	{
		private string _questionText;
		private int _questionNumber;
		private string _explanation;
		private bool _reviewFlaged;
		private int _id;
		private string _lastUpdateDate;

		public string QuestionText
		{
			get
			{
				return _questionText;
			}
			set
			{
				_questionText = value;
				RaisePropertyChanged (() => QuestionText);
			}
		}

		public int QuestionNumber
		{
			get
			{
				return _questionNumber;
			}
			set
			{
				_questionNumber = value;
				RaisePropertyChanged (() => QuestionNumber);
			}
		}
		 

		[OneToMany]
		public List<Answer> Answers { get; set; }

		[Ignore]
		public Answer CorrectAnswer
		{
			// Single throws when Answers is unset, has no answer marked correct, or has more than
			// one. Questions read by GetQuestionsWithoutAnswers have no Answers loaded.
			get { return Answers.Single(a => a.Correct); }
		}

		public int CorrectAnswerId
		{
			get
			{
				return Answers.Single (a => a.Correct).Id;
			}
		}

		public string Explanation
		{
			get
			{
				return _explanation;
			}
			set
			{
				_explanation = value;
				RaisePropertyChanged (() => Explanation);
			}
		}

		/// <summary>
		/// The selected ids are plain auto-properties, so changing them raises no notification.
		/// </summary>
		public int SelectedPracticeAnswerId
		{
			get;
			set;
		}

		[Ignore]
		public Answer SelectedPracticeAnswer
		{
			get
			{
				// FirstOrDefault returns null when the stored id is 0 or matches no loaded answer,
				// so callers must check for null.
				return Answers.Where (a => a.Id == SelectedPracticeAnswerId).FirstOrDefault ();
			}
		}

		public int SelectedReviewAnswerId
		{
			get;
			set;
		}

		[Ignore]
		public Answer SelectedReviewAnswer
		{
			get
			{
				return Answers.Where (a => a.Id == SelectedReviewAnswerId).FirstOrDefault ();
			}
		}

		public int SelectedTestAnswerId
		{
			get;
			set;
		}

		[Ignore]
		public Answer SelectedTestAnswer
		{
			get
			{
				return Answers.Where (a => a.Id == SelectedTestAnswerId).FirstOrDefault ();
			}
		}

		public int TestTimeSpan
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike most setters here, ReviewFlaged and LastUpdateDate raise no change notification.
		/// </summary>
		public bool ReviewFlaged
		{
			get
			{
				return _reviewFlaged;
			}
			set
			{
				_reviewFlaged = value;
			}
		}

		[PrimaryKey, Indexed, AutoIncrement]
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
				RaisePropertyChanged (() => Id);
			}
		}

		/// <summary>
		/// Kept as text. HomeViewModel.AddQuestions parses it with the exact format yyyy-MM-dd
		/// HH:mm:ss, so any other form throws there.
		/// </summary>
		public string LastUpdateDate
		{
			get
			{
				return _lastUpdateDate;
			}
			set
			{	
				_lastUpdateDate = value;
			}
		}
	}
}

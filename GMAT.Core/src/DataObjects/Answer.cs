/*
 * Defines one answer row stored in SQLite and tied to its question through QuestionId. Title,
 * Content and Correct raise change notifications for binding.
 */
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;
using SQLiteNetExtensions.Attributes;

namespace GMAT.Core.DataObjects
{
	public class Answer : MvxNotifyPropertyChanged
	{
		private string _title;
		private string _content;
		private bool _correct;

		/// <summary>
		/// SQLite assigns this on insert.
		/// </summary>
		[PrimaryKey, AutoIncrement, Indexed]
		public int Id { get; set; }

		/// <summary>
		/// DataService.Insert copies the parent question's generated Id here before inserting the
		/// answer. Neither key raises a change notification.
		/// </summary>
		[ForeignKey(typeof(Question)), Indexed]
		public int QuestionId { get; set; }

		public string Title
		{
			get { return _title; }
			set { _title = value; RaisePropertyChanged(() => Title);}
		}

		public string Content
		{
			get { return _content; }
			set { _content = value; RaisePropertyChanged(() => Content);}
		}

		public bool Correct
		{
			get
			{
				return _correct;
			}
			set
			{
				_correct = value;
				RaisePropertyChanged (() => Correct);
			}
		}
	}
}

/*
 * Owns one SQLite connection to one.sql that stores questions and their answers. A question and
 * its answers are inserted together, and each answer's QuestionId is set from the parent's
 * generated Id. Reads either load answers through GetChildren or skip them. Most calls run inside
 * RunInTransaction. The two GetQuestions methods do their work in a Task, so the same connection
 * is also used off the calling thread.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;
using GMAT.Core.DataObjects;
using SQLiteNetExtensions.Extensions;
using GMAT.Core.ViewModels;

namespace GMAT.Core.Services
{
	public class DataService : IDataService
	{
		readonly ISQLiteConnection _connection;

		/// <summary>
		/// Exceptions during open or table creation are passed on to the caller.
		/// </summary>
		public DataService(ISQLiteConnectionFactory factory)
		{
			try
			{
				// CreateTable keeps an existing table and its rows, so stored data survives a
				// restart.
				_connection = factory.Create ("one.sql");
				_connection.CreateTable<Question>();
				_connection.CreateTable<Answer>();
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public void Clear()
		{
			// Drops and recreates both tables, which removes every question and answer, including
			// selected answers.
			_connection.DropTable<Question> ();
			_connection.DropTable<Answer> ();
			_connection.CreateTable<Question>();
			_connection.CreateTable<Answer>();
		}

		public void Insert(Question question)
		{
			try
			{
				_connection.RunInTransaction (() =>
				{
					// Insert fills question.Id from the autoincrement key, and the loop copies
					// that Id into each answer. A null Answers throws inside the transaction, so
					// nothing is kept.
					_connection.Insert(question);
					foreach(var answer in question.Answers)
					{
						answer.QuestionId = question.Id;
						_connection.Insert(answer);
					}
				});
			}
			catch ( Exception ex)
			{                        
				throw;
			}
		}

		public void Insert(Question[] questions)
		{
			try
			{
				_connection.RunInTransaction (() =>
				{
					// InsertAll gives every question its Id before the loops run, so the answers
					// can be linked. A failure anywhere rolls back the whole batch.
					_connection.InsertAll(questions);
					foreach(var question in questions)
					{
						foreach(var answer in question.Answers)
						{
							answer.QuestionId = question.Id;
						}
						_connection.InsertAll(question.Answers);
					}
				});
			}
			catch ( Exception ex)
			{                        
				throw;
			}
		}

		public void Update(Question question)
		{
			_connection.RunInTransaction (() =>
			{
				// Update writes every mapped column by primary key, including the selected ids. It
				// does not touch answers.
				_connection.Update (question);
			});
		}

		public void Update(List<Question> questions)
		{
			try
			{
				_connection.RunInTransaction (() =>
				{
					_connection.UpdateAll(questions);
				});
			}
			catch ( Exception ex)
			{                        
				throw;
			}
		}

		public void ResetQuestions(McqViewModel.QuestionType questionType)
		{
			try
			{
				_connection.RunInTransaction (() =>
				{
					// 0 means no selection, so the matching Selected...Answer lookup then returns
					// null. Any other QuestionType value changes nothing.
					if(questionType == McqViewModel.QuestionType.Practice)
					{
						_connection.Execute("UPDATE Question SET SelectedPracticeAnswerId = 0");
					}
					else if(questionType == McqViewModel.QuestionType.Review)
					{
						_connection.Execute("UPDATE Question SET SelectedReviewAnswerId = 0");
					}
					else if(questionType == McqViewModel.QuestionType.Test)
					{
						_connection.Execute("UPDATE Question SET SelectedTestAnswerId = 0");
					}
				});
			}
			catch ( Exception ex)
			{
				throw;
			}
		}

		public void Delete(Question question)
		{
			// Deletes only the question row; its answers stay in the Answer table.
			_connection.Delete(question);
		}

		public Task<List<Question>> GetQuestions()
		{
			return Task<List<Question>>.Factory.StartNew (() =>
			{
				var questions = new List<Question>();

				_connection.RunInTransaction (() =>
				{
					// Loads all questions, then fills each one's Answers with one GetChildren
					// query per question, all inside a background task.
					questions = _connection.Table<Question>().ToList();
					foreach(var question in questions)
					{
						_connection.GetChildren(question);
					}
				});

				return questions;
			});
		}

		public Task<List<Question>> GetQuestionsWithoutAnswers()
		{
			return Task<List<Question>>.Factory.StartNew (() =>
				{
					var questions = new List<Question>();

					_connection.RunInTransaction (() =>
						{
							// Answers is not loaded here, so CorrectAnswer and the
							// Selected...Answer lookups cannot be used on these objects.
							questions = _connection.Table<Question>().ToList();
						});

					return questions;
				});
		}

		public Question GetQuestionByNumber(int number)
		{
			var question = new Question();

			_connection.RunInTransaction (() =>
			{
				// This replaces the placeholder above. FirstOrDefault returns null when no row has
				// that number, and AddQuestions checks for that null.
				question = _connection.Table<Question>().Where(q => q.QuestionNumber == number).FirstOrDefault();
			});

			return question;
		}

		public void Insert(Answer answer)
		{
			_connection.RunInTransaction (() =>
			{
				_connection.Insert(answer);
			});
		}

		public void Update(Answer answer)
		{
			_connection.RunInTransaction (() =>
			{
				_connection.Update(answer);
			});
		}

		public void Delete(Answer answer)
		{
			_connection.Delete(answer);
		}

		public List<Answer> GetAnswers(int questionId)
		{
			var answers = new List<Answer>();
			_connection.RunInTransaction (() =>
			{
				answers = _connection.Table<Answer>().Where(a => a.QuestionId == questionId).ToList ();
			});

			return answers;
		}

		public List<Answer> GetAnswers()
		{
			// This runs outside a transaction, unlike GetAnswers(int).
			return _connection.Table<Answer>().ToList();
		}
	}
}

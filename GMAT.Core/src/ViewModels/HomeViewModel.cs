/*
 * Drives the home screen. It loads or syncs questions through IDataService, offers commands that
 * open the test, settings and summary screens, and keeps a loading flag raised while data work
 * runs. AddQuestions matches an incoming set against stored questions by number and timestamp, and
 * replaces the whole store when any question is new or newer. RefreshQuestions only reloads
 * questions without answers. Both finish inside a task continuation, so Questions and ShowLoading
 * are set away from the calling thread. DoNotUpdate and FirstStart are static and shared by every
 * instance.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using System.Windows.Input;
using GMAT.Core.DataObjects;
using System.Collections.Generic;
using GMAT.Core.Services;
using System.Globalization;

namespace GMAT.Core.ViewModels
{
	public class HomeViewModel
		: MvxViewModel
	{
		private bool _isRefreshing;
		private bool _isUpdating;
		public static bool DoNotUpdate;
		public static bool FirstStart;
		/// <summary>
		/// Stays null until a load finishes, and GoToMcqTestViewModel does nothing while it is
		/// null.
		/// </summary>
		public List<Question> Questions;
		private IDataService _dataService;

		private string _percentCorrect;
		public string PercentCorrect
		{
			get { return _percentCorrect; }
			set
			{
				_percentCorrect = value;
				RaisePropertyChanged(() => PercentCorrect);
			}
		}

		private string _percentAttempted;
		public string PercentAttempted
		{
			get { return _percentAttempted; }
			set
			{
				_percentAttempted = value;
				RaisePropertyChanged(() => PercentAttempted);
			}
		}

		public HomeViewModel(IDataService dataService)
		{
			_dataService = dataService;
		}

		public void Init(bool doNotUpdate)
		{
			// Writes the static flag, so the value applies to every instance.
			DoNotUpdate = doNotUpdate;
		}

		private MvxCommand _goMcqTestCommand;
		public ICommand GoMcqTestCommand
		{
			get
			{
				_goMcqTestCommand = _goMcqTestCommand ?? new MvxCommand(GoToMcqTestViewModel);
				return _goMcqTestCommand;
			}
		}

		private MvxCommand _goSettingsCommand;
		public ICommand GoSettingsCommand
		{
			get
			{
				_goSettingsCommand = _goSettingsCommand ?? new MvxCommand(GoToSettingsViewModel);
				return _goSettingsCommand;
			}
		}
			
		private MvxCommand _showSummaryListCommand;
		public ICommand ShowSummaryListCommand
		{
			get
			{
				_showSummaryListCommand = _showSummaryListCommand ?? new MvxCommand(ShowSummaryList);
				return _showSummaryListCommand;
			}
		}

		private bool _showLoading;
		public bool ShowLoading 
		{
			get
			{
				return _showLoading;
			}
			set
			{
				_showLoading = value;
				RaisePropertyChanged (() => ShowLoading);
			}
		}

		private void ShowSummaryList()
		{
			ShowViewModel<SummaryListViewModel> ();
		}

		private void GoToMcqTestViewModel ()
		{
			if(Questions != null)
			{
				// Test mode always resets the session, while practice and review let the caller
				// choose.
				ShowViewModel<McqViewModel> (new { selectedQuestionType = McqViewModel.QuestionType.Test, resetSession = true });
			}
		}

		private void GoToSettingsViewModel()
		{
			ShowViewModel<SettingsViewModel> ();
		}	

		public void GoToMcqViewModel(bool resetSession)
		{
			ShowViewModel<McqViewModel> (new { selectedQuestionType = McqViewModel.QuestionType.Practice, resetSession = resetSession });
		}

		public void GoToMcqReviewViewModel(bool resetSession)
		{
			ShowViewModel<McqViewModel> (new { selectedQuestionType = McqViewModel.QuestionType.Review, resetSession = resetSession });
		}

		public void RefreshQuestions()
		{
			ShowLoading = true;
			_isRefreshing = true;
			_dataService.GetQuestionsWithoutAnswers ().ContinueWith (t =>
			{
				// If the load failed, t.Result throws here and the lines after it do not run, so
				// ShowLoading stays true.
				Questions = t.Result;
				_isRefreshing = false;
				ShowLoading = false;
			});
		}

		public void AddQuestions(Question[] questions)
		{
			ShowLoading = true;
			_isUpdating = true;
			_dataService.GetQuestions ().ContinueWith (t =>
			{
				try
				{
					var storedQuestions = t.Result;
					var isNewAdded = false;
					// An empty or null store skips the comparison, and the incoming set is
					// inserted as it is.
					if(storedQuestions != null && storedQuestions.Count > 0)
					{
						foreach(var question in questions)
						{
							// This is a synchronous query per incoming question, made from the
							// continuation.
							var currentQuestion = _dataService.GetQuestionByNumber(question.QuestionNumber);
							if(currentQuestion == null)
							{
								// A number not yet stored counts as new. For example, stored
								// numbers 1–50 with incoming 1–51 makes 51 new, so everything is
								// replaced.
								isNewAdded = true;
							}
							else
							{
								var currentLastUpdateDate = currentQuestion.LastUpdateDate;
								var newLastUpdateDate = question.LastUpdateDate;

								// Both timestamps must be present, and a blank one means no
								// comparison. ParseExact throws on any other format, the empty
								// catch below swallows that, and Questions stays as it was.
								if(!string.IsNullOrWhiteSpace(currentLastUpdateDate) && !string.IsNullOrWhiteSpace(newLastUpdateDate))
								{
									DateTime current = DateTime.ParseExact(currentLastUpdateDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
									DateTime newer = DateTime.ParseExact(newLastUpdateDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
									// For example, stored 09:00:00 and incoming 10:30:00 on the
									// same day gives current < newer, which triggers a replace.
									// Equal or older times change nothing.
									if(current < newer)
									{
										isNewAdded = true;
									}
								}
							}
						}
					}

					if(storedQuestions == null || storedQuestions.Count == 0 || isNewAdded)
					{
						// The full incoming set replaces the stored one, so no number gains a second
						// copy.
						if(isNewAdded)
							_dataService.Clear ();
						_dataService.Insert (questions);
						// Holds the incoming objects, whose ids Insert has just filled in.
						Questions = new List<Question>(questions);
					}
					else
					{
						// These come from GetQuestions, so they carry their answers, unlike the
						// ones from RefreshQuestions.
						Questions = storedQuestions;
					}
				}
				catch(Exception ex)
				{
				}
				finally
				{
					// Runs whether or not an error was swallowed, so the flags are always cleared.
					_isUpdating = false;
					ShowLoading = false;
				}
			});
		}
	}
}

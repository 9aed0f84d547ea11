/*
 * Runs a multiple-choice session in Practice, Review or Test mode. Init may reset the stored
 * questions, then loads the list asynchronously, keeps only flagged questions in Review, and picks
 * where to resume. Test mode then needs SetMinMaxValues to draw a random subset and set the first
 * question. Setting Question loads its answers and recomputes QuestionNumber from QuestionList, so
 * the list has to be set first. SelectedAnswer stores the choice for the current mode and advances
 * through NextQuestion, which opens the summary after the last question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.DataObjects;
using GMAT.Core.Services;

namespace GMAT.Core.ViewModels
{
    public class McqViewModel : MvxViewModel
    {
        /// <summary>
        /// Set by Init. When true, or in Test mode, the stored questions are reset before loading.
        /// </summary>
        public bool ResetSession;
        private IDataService _dataService;

        public enum QuestionType
        {
            Practice,
            Review,
            Test
        }

        /// <summary>
        /// Chosen in Init. It decides which answer field SelectedAnswer writes, how Init picks the
        /// start question, and which summary NextQuestion opens.
        /// </summary>
        public QuestionType SelectedQuestionType;
        private List<Question> _questionList;
        /// <summary>
        /// UpdateScore, ReviewFlagChanged and Correct are signals for the view. SelectedAnswer only
        /// ever sets UpdateScore and Correct to true, never back to false.
        /// </summary>
        private bool _updateScore;
        private bool _reviewFlagChanged;
        private bool _correct;
        private string _timerStr;
        private int _questionNumber;
        /// <summary>
        /// Elapsed time, starting at zero and growing by one second per TimerTick.
        /// </summary>
        private TimeSpan _timeSpan;
        private bool _review = false;
        private MvxCommand _goHomeCommand;
        private MvxCommand _showSummaryCommand;
        private Question _question;
        private string _percent;
        private bool _showLoading;

        public List<Question> QuestionList
        {
            get { return _questionList; }
            set
            {
                _questionList = value;
                RaisePropertyChanged(() => QuestionList);
            }
        }

        public bool UpdateScore
        {
            get { return _updateScore; }
            set
            {
                _updateScore = value;
                RaisePropertyChanged(() => UpdateScore);
            }
        }

        public bool ReviewFlagChanged
        {
            get { return _reviewFlagChanged; }
            set
            {
                _reviewFlagChanged = value;
                RaisePropertyChanged(() => ReviewFlagChanged);
            }
        }

        public bool Correct
        {
            get { return _correct; }
            set
            {
                _correct = value;
                RaisePropertyChanged(() => Correct);
            }
        }

        public string TimerStr
        {
            get { return _timerStr; }
            set
            {
                _timerStr = value;
                RaisePropertyChanged(() => TimerStr);
            }
        }

        public int QuestionNumber
        {
            get { return _questionNumber; }
            set
            {
                _questionNumber = value;
                RaisePropertyChanged(() => QuestionNumber);
            }
        }

        public McqViewModel(IDataService dataService)
        {
            _dataService = dataService;
        }

        public void Init(QuestionType selectedQuestionType, bool resetSession)
        {
            SelectedQuestionType = selectedQuestionType;
            ResetSession = resetSession;
            // Test mode resets on every Init; Practice and Review reset only when resetSession is
            // true.
            if (ResetSession || SelectedQuestionType == QuestionType.Test)
            {
                _dataService.ResetQuestions(SelectedQuestionType);
            }

            ShowLoading = true;
            // Loading is asynchronous, so Init returns before QuestionList and Question are set.
            // The view sees them through the property-change events raised from the continuation.
            _dataService.GetQuestionsWithoutAnswers().ContinueWith(t =>
            {
                var results = t.Result;
                // A null or empty result leaves QuestionList as it was. In Review the flag filter
                // may also produce an empty list.
                if (results != null && results.Count > 0)
                    QuestionList = SelectedQuestionType == QuestionType.Review ? results.Where(q => q.ReviewFlaged).ToList() : results;

                // With no stored or no flagged questions there is none to show.
                if (QuestionList == null || QuestionList.Count == 0)
                {
                    ShowLoading = false;
                    return;
                }

                // Test mode picks no question here; SetMinMaxValues draws the list and sets the
                // first question.
                if (SelectedQuestionType == QuestionType.Practice)
                {
                    // Example: with 10 questions and the last answer at index 3, the session
                    // resumes at index 4. If index 9 was answered, Math.Min keeps it at 9.
                    var last = QuestionList.LastOrDefault(q => q.SelectedPracticeAnswerId != 0);
                    if (last != null)
                    {
                        // The index is taken from results, not QuestionList. This only matches
                        // because in Practice mode the two are the same list. If the last question
                        // was answered, the session resumes on it.
                        Question = QuestionList[Math.Min(results.IndexOf(last) + 1, QuestionList.Count - 1)];
                    }
                    else
                    {
                        Question = QuestionList[0];
                    }
                }
                else if (SelectedQuestionType == QuestionType.Review)
                {
                    var last = QuestionList.LastOrDefault(q => q.SelectedReviewAnswerId != 0);
                    if (last != null)
                    {
                        // The index is within the flagged list. With 5 flagged questions and the
                        // last review answer at index 2, the session resumes at index 3.
                        Question = QuestionList[Math.Min(QuestionList.IndexOf(last) + 1, QuestionList.Count - 1)];
                    }
                    else
                    {
                        Question = QuestionList[0];
                    }
                }
                ShowLoading = false;
            });
        }

        public ICommand GoHomeCommand
        {
            get
            {
                _goHomeCommand = _goHomeCommand ?? new MvxCommand(GoToHomeViewModel);
                return _goHomeCommand;
            }
        }

        public ICommand ShowSummaryCommand
        {
            get
            {
                _showSummaryCommand = _showSummaryCommand ?? new MvxCommand(ShowSummary);
                return _showSummaryCommand;
            }
        }

        /// <summary>
        /// Each assignment reloads answers from the data service and recomputes the 1-based
        /// QuestionNumber, so reassigning the same question refreshes it. QuestionList must be
        /// non-null here, and a question not in the list gives QuestionNumber 0.
        /// </summary>
        public Question Question
        {
            get { return _question; }
            set
            {
                _question = value;
                if (_question != null)
                {
                    _question.Answers = _dataService.GetAnswers(_question.Id);
                }
                RaisePropertyChanged(() => Question);
                QuestionNumber = QuestionList.IndexOf(Question) + 1;
            }
        }

        public string Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                RaisePropertyChanged(() => Percent);
            }
        }

        public bool ShowLoading
        {
            get { return _showLoading; }
            set
            {
                _showLoading = value;
                RaisePropertyChanged(() => ShowLoading);
            }
        }

        /// <summary>
        /// Only Test mode uses this. max 0 means all questions. With min 0 the count is in [1,
        /// max); otherwise it is in [min, max). The upper bound is exclusive in both cases.
        /// </summary>
        public void SetMinMaxValues(int min, int max)
        {
            // Reads QuestionList, so Init's asynchronous load must have finished; other modes
            // ignore the call.
            if (SelectedQuestionType == QuestionType.Test)
            {
                // Example: with 20 questions, min 0 and max 0, max becomes 20 and the count falls
                // from 1 to 19. Max 1 always gives one question.
                max = max == 0 ? QuestionList.Count : max;
                var random = new Random();
                var numOfQuestions = max == 1 ? 1 : (min == 0 ? random.Next(1, max) : random.Next(min, max));
                var list = new List<Question>();
                // Draws random questions until the count is reached, skipping repeats by Id. It
                // needs numOfQuestions <= QuestionList.Count or it never ends.
                while (list.Count != numOfQuestions)
                {
                    // Next(1, Count + 1) - 1 gives an index from 0 to Count - 1.
                    var newQuestion = QuestionList[random.Next(1, QuestionList.Count + 1) - 1];
                    if (list.Count(q => q.Id == newQuestion.Id) == 0)
                    {
                        // -1 marks a drawn but unanswered test question. SummaryViewModel's Test
                        // filter keeps -1 and positive ids, so drawn questions still appear there
                        // unanswered.
                        newQuestion.SelectedTestAnswerId = -1;
                        list.Add(newQuestion);
                    }
                }
                QuestionList = list;
                // Persists the -1 marks for the whole drawn list.
                _dataService.Update(QuestionList);
                // Starts the test on the first drawn question, which also sets QuestionNumber to
                // 1.
                Question = list[0];
            }
        }

        public void SelectedAnswer(Answer answer)
        {
            if (SelectedQuestionType == QuestionType.Practice)
            {
                // Each mode stores the choice in its own field and persists it before deciding
                // whether to advance.
                Question.SelectedPracticeAnswerId = answer.Id;
                _dataService.Update(Question);
				UpdateScore = true;

                if(answer.Correct || _review)
                {
                    Correct = true;
                    NextQuestion();
                }
                else
                {
                    // A wrong Practice answer flags the question for review and stays on it.
                    // Question = Question reloads its answers and raises change events without
                    // moving.
                    ReviewFlagChanged = true;
                    Question.ReviewFlaged = true;
                    _dataService.Update(Question);
                    Question = Question;
                }
            }
            else if (SelectedQuestionType == QuestionType.Review)
            {
                Question.SelectedReviewAnswerId = answer.Id;
                _dataService.Update(Question);
				UpdateScore = true;

                // A wrong Review answer leaves the flag untouched and only refreshes the same
                // question.
                if (answer.Correct || _review)
                {
                    Correct = true;
                    NextQuestion();
                }
                else
                    Question = Question;
            }
            else if (SelectedQuestionType == QuestionType.Test)
            {
                // Test mode advances whatever the answer is, and Percent is cleared after the
                // move.
                Question.SelectedTestAnswerId = answer.Id;
                _dataService.Update(Question);
				UpdateScore = true;
                NextQuestion();
                Percent = string.Empty;
            }
        }

        public void NextQuestion()
        {
            // IndexOf goes by equality, so a Question missing from the list gives -1 and moves to
            // index 0.
            if (QuestionList.IndexOf(Question) < (QuestionList.Count - 1))
            {
                Question = QuestionList[QuestionList.IndexOf(Question) + 1];
            }
            else
            {
                // The anonymous property name matches SummaryViewModel.Init's selectedQuestionType
                // parameter, which is how the mode reaches it.
                ShowViewModel<SummaryViewModel>(new { selectedQuestionType = SelectedQuestionType });
            }
        }

        public void ShowSummary()
        {
            ShowViewModel<SummaryViewModel>(new { selectedQuestionType = SelectedQuestionType });
        }

        public void ToggleFlag()
        {
            // ReviewFlagChanged takes the new flag value, read before the flip.
            ReviewFlagChanged = !Question.ReviewFlaged;
            Question.ReviewFlaged = !Question.ReviewFlaged;
            _dataService.Update(Question);
        }

		public void TimerTick()
		{
			// Example: after 65 ticks TimerStr reads 00:01:05.
			_timeSpan = _timeSpan.Add(new TimeSpan(0,0,1));
			TimerStr = _timeSpan.ToString();
		}

        private void GoToHomeViewModel()
        {
            ShowViewModel<HomeViewModel>();
        }
    }
}

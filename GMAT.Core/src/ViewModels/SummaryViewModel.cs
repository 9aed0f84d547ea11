/*
 * Lists the questions for one mode's summary. Init records the mode, loads all questions
 * asynchronously and filters them for that mode. LoadAnswers fetches one question's answers on
 * demand, since Init fetches none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.Services;
using GMAT.Core.DataObjects;

namespace GMAT.Core.ViewModels
{
    public class SummaryViewModel : MvxViewModel
    {
        public McqViewModel.QuestionType SelectedQuestionType;
        private IDataService _dataService;
        private List<Question> _questions;

        public List<Question> Questions
        {
            get { return _questions; }
            set
            {
                _questions = value;
                RaisePropertyChanged(() => Questions);   
            }
        }

        private MvxCommand _goHomeCommand;
        public ICommand GoHomeCommand
        {
            get
            {
                _goHomeCommand = _goHomeCommand ?? new MvxCommand(GoToHomeViewModel);
                return _goHomeCommand;
            }
        }

        private bool _showLoading;
        public bool ShowLoading
        {
            get { return _showLoading; }
            set
            {
                _showLoading = value;
                RaisePropertyChanged(() => ShowLoading);
            }
        }

        public SummaryViewModel(IDataService dataService)
        {
            _dataService = dataService;
           
        }

        public void Init(McqViewModel.QuestionType selectedQuestionType)
        {
            SelectedQuestionType = selectedQuestionType;

            // ShowLoading stays true until the continuation publishes Questions.
            ShowLoading = true;
            _dataService.GetQuestionsWithoutAnswers().ContinueWith(t => {
                var results = t.Result;
                // Review keeps only flagged questions; the other modes keep a copy of the whole
                // list.
                results = SelectedQuestionType == McqViewModel.QuestionType.Review ? results.Where(q => q.ReviewFlaged).ToList() : results.ToList();
                // Test keeps questions drawn by McqViewModel.SetMinMaxValues (marked -1) or
                // answered (positive id), and drops those at 0. Example: ids -1, 0 and 7 keep the
                // first and last.
                results = SelectedQuestionType == McqViewModel.QuestionType.Test ? results.Where(q => q.SelectedTestAnswerId == -1 || q.SelectedTestAnswerId > 0).ToList() : results.ToList();
                Questions = results;
                ShowLoading = false;
            });
        }

        private void GoToHomeViewModel()
        {
            ShowViewModel<HomeViewModel>(new { returnHome = true });
        }

        public void LoadAnswers(Question question)
        {
            // Sets the answers on the passed object itself, so the matching entry in Questions
            // changes in place.
            question.Answers = _dataService.GetAnswers(question.Id);
        }
    }
}

/*
 * Acts as a menu of summaries. Each command opens a screen: SummaryViewModel for Practice, Review
 * or Test, or OverallSummaryViewModel, or HomeViewModel. All commands are lazily created and
 * reused, and the mode is passed to SummaryViewModel by parameter name.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.Services;
using GMAT.Core.DataObjects;

namespace GMAT.Core.ViewModels
{
    public class SummaryListViewModel : MvxViewModel
    {
        private IDataService _dataService;
	    private bool _showLoading;

        public SummaryListViewModel(IDataService dataService)
        {
            _dataService = dataService;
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
        /// Each command is built on first read and then reused, so bindings see one instance.
        /// </summary>
        private MvxCommand _goHomeCommand;
        public ICommand GoHomeCommand
        {
            get
            {
                _goHomeCommand = _goHomeCommand ?? new MvxCommand(GoToHomeViewModel);
                return _goHomeCommand;
            }
        }

        private MvxCommand _showPracticeSummaryCommand;
        public ICommand ShowPracticeSummaryCommand
        {
            get
            {
                _showPracticeSummaryCommand = _showPracticeSummaryCommand ?? new MvxCommand(ShowPracticeSummary);
                return _showPracticeSummaryCommand;
            }
        }

        private MvxCommand _showReviewSummaryCommand;
        public ICommand ShowReviewSummaryCommand
        {
            get
            {
                _showReviewSummaryCommand = _showReviewSummaryCommand ?? new MvxCommand(ShowReviewSummary);
                return _showReviewSummaryCommand;
            }
        }

        private MvxCommand _showTestSummaryCommand;
        public ICommand ShowTestSummaryCommand
        {
            get
            {
                _showTestSummaryCommand = _showTestSummaryCommand ?? new MvxCommand(ShowTestSummary);
                return _showTestSummaryCommand;
            }
        }

		private MvxCommand _showOverallSummaryCommand;
		public ICommand ShowOverallSummaryCommand
		{
			get
			{
				_showOverallSummaryCommand = _showOverallSummaryCommand ?? new MvxCommand(ShowOverallSummary);
				return _showOverallSummaryCommand;
			}
		}

        private void GoToHomeViewModel()
        {
            // Unlike McqViewModel's home command, this one passes returnHome = true.
            ShowViewModel<HomeViewModel>(new { returnHome = true });
        }

        private void ShowPracticeSummary()
        {
			// The anonymous property name must match SummaryViewModel.Init's selectedQuestionType
			// parameter, since MvvmCross matches navigation values by name.
			ShowViewModel<SummaryViewModel>(new { selectedQuestionType = McqViewModel.QuestionType.Practice });
        }

        private void ShowReviewSummary()
        {
            ShowViewModel<SummaryViewModel>(new { selectedQuestionType = McqViewModel.QuestionType.Review });
        }

        private void ShowTestSummary()
        {
            ShowViewModel<SummaryViewModel>(new { selectedQuestionType = McqViewModel.QuestionType.Test });
        }

		private void ShowOverallSummary()
		{
			// Passes no parameters, so OverallSummaryViewModel receives none.
			ShowViewModel<OverallSummaryViewModel>();
		}
    }
}

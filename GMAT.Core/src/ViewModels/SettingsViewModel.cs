/*
 * Shows how many questions are stored. The constructor starts an asynchronous load and fills
 * NumOfQuestions when it completes, and a command returns to HomeViewModel with returnHome set to
 * true.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.Services;

namespace GMAT.Core.ViewModels
{
    public class SettingsViewModel : MvxViewModel
    {
        private int _numOfQuestions;
        private bool _showLoading;

        public int NumOfQuestions
        {
            get { return _numOfQuestions; }
            set
            {
                _numOfQuestions = value;
                RaisePropertyChanged(() => NumOfQuestions);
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

        public SettingsViewModel(IDataService dataService)
        {
            // NumOfQuestions stays 0 until the load completes. The data service is not kept after
            // construction.
            dataService.GetQuestionsWithoutAnswers().ContinueWith(t => NumOfQuestions = t.Result.Count);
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

        private void GoToHomeViewModel()
        {
            ShowViewModel<HomeViewModel>(new { returnHome = true });
        }
    }
}

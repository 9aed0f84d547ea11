/*
 * Backs a screen that exposes a loading flag and one command returning to HomeViewModel with
 * returnHome set to true.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.Services;
using System.Windows.Input;

namespace GMAT.Core.ViewModels
{
	public class OverallSummaryViewModel : MvxViewModel
	{
		private bool _showLoading;
		private IDataService _dataService;
		public OverallSummaryViewModel(IDataService dataService)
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

		private MvxCommand _goHomeCommand;
		public ICommand GoHomeCommand
		{
			get
			{
				// Created on first read and then reused, so every binding gets the same command.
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

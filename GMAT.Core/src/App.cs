/*
 * Registers each creatable type whose name ends in Service as a lazy singleton under its
 * interfaces, sets the static first-start flag, and starts on HomeViewModel.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.DataObjects;
using GMAT.Core.ViewModels;
using Cirrious.CrossCore.IoC;
using GMAT.Core.Services;

namespace GMAT.Core
{
	public class App
		: MvxApplication
	{
		public override void Initialize()
		{
			CreatableTypes().EndingWith ("Service").AsInterfaces().RegisterAsLazySingleton();

			HomeViewModel.FirstStart = true;
			RegisterAppStart<HomeViewModel>();
		}
	}
}

/*
 * Connects the Android host to MvvmCross startup: CreateApp supplies the shared GMAT.Core.App, and
 * CreateDebugTrace sends framework trace output to DebugTrace.
 */
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core;

namespace GMAT.Android
{
	public class Setup : MvxAndroidSetup
	{
		public Setup(Context applicationContext)
			: base(applicationContext)
		{
		}

		protected override IMvxApplication CreateApp()
		{
			return new GMAT.Core.App();

		}

		protected override IMvxTrace CreateDebugTrace()
		{
			return new DebugTrace();
		}

	}
}

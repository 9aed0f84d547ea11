/*
 * Declares a view model that adds nothing to its MvxViewModel base.
 */
using Cirrious.MvvmCross.ViewModels;
using GMAT.Core.Services;
using GMAT.Core.DataObjects;
using Cirrious.CrossCore;

namespace GMAT.Core.ViewModels
{
    public class SlideViewModel : MvxViewModel
    {
        public SlideViewModel()
        {
        }
    }
}

// Replacement for MvvmCross 3's portable view model layer (Cirrious.MvvmCross.ViewModels), which
// no registry serves: the application, its start, view models that navigate by view model type with
// named values reaching Init, property change notices raised on the UI thread, and commands.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        void Start();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected IEnumerable<Type> CreatableTypes()
        {
            return GetType().Assembly.CreatableTypes();
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : MvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : MvxViewModel
    {
        public void Start()
        {
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), null));
        }
    }

    /// <summary>What to show: the view model's type and the named values for its Init.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> parameterValues)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterValues ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; private set; }
        public IDictionary<string, string> ParameterValues { get; private set; }
    }

    /// <summary>Shows the view of a requested view model; registered by the platform's setup.</summary>
    public interface IMvxViewDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
    }

    public class MvxViewModelLoader
    {
        /// <summary>
        /// Builds the view model through IoC and calls its Init with the values matched by parameter
        /// name; a name that wasn't passed gives the parameter type's default.
        /// </summary>
        public MvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (MvxViewModel)MvxSimpleIoCContainer.Instance.IoCConstruct(request.ViewModelType);
            var init = request.ViewModelType.GetMethod("Init");
            if (init != null)
                init.Invoke(viewModel, init.GetParameters().Select(p => Parse(request.ParameterValues, p.Name, p.ParameterType)).ToArray());
            return viewModel;
        }

        private static object Parse(IDictionary<string, string> values, string name, Type type)
        {
            string text;
            if (!values.TryGetValue(name, out text))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>Raised on the UI thread: at once when called there, else posted to it.</summary>
        public void RaisePropertyChanged(string propertyName)
        {
            Action raise = () =>
            {
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            };
            IMvxMainThreadDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
                dispatcher.RequestMainThreadAction(raise);
            else
                raise();
        }
    }

    public class MvxViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>Each property of the object becomes a named value for the shown view model's Init.</summary>
        protected void ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : MvxViewModel
        {
            var values = parameterValuesObject == null
                ? null
                : parameterValuesObject.GetType().GetProperties().ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(parameterValuesObject), CultureInfo.InvariantCulture));
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), values));
        }
    }

    public class MvxCommand : ICommand
    {
        private readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}

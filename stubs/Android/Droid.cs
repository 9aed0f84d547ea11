// Replacement for MvvmCross 3's Android part (Cirrious.MvvmCross.Droid), which no registry serves:
// the setup, activities that get their view model from the request that started them, the splash
// screen that runs the setup and the app start, and the layouts' local:MvxBind bindings.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        public Context ApplicationContext { get; private set; }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxTrace CreateDebugTrace()
        {
            return null;
        }

        /// <summary>
        /// Registers the platform's services, runs the bootstrap actions of the setup's assembly,
        /// then creates and initializes the app.
        /// </summary>
        public virtual void Initialize()
        {
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton(CreateDebugTrace());
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            Mvx.RegisterSingleton<IMvxViewDispatcher>(new MvxAndroidViewPresenter(ApplicationContext, GetType().Assembly));
            foreach (var bootstrap in GetType().Assembly.CreatableTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t)))
                ((IMvxBootstrapAction)Activator.CreateInstance(bootstrap)).Run();
            var app = CreateApp();
            app.Initialize();
            Mvx.RegisterSingleton(app);
        }
    }

    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool RequestMainThreadAction(Action action)
        {
            if (ActivityThread.IsUiThread)
                action();
            else
                ActivityThread.Post(action);
            return true;
        }
    }

    /// <summary>Shows a view model XViewModel in the activity XView, with the request as the intent's extra.</summary>
    public class MvxAndroidViewPresenter : IMvxViewDispatcher
    {
        private readonly Context _context;
        private readonly Assembly _viewAssembly;

        public MvxAndroidViewPresenter(Context context, Assembly viewAssembly)
        {
            _context = context;
            _viewAssembly = viewAssembly;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            var viewType = _viewAssembly.GetTypes().First(t => typeof(MvxActivity).IsAssignableFrom(t) && t.Name + "Model" == request.ViewModelType.Name);
            _context.StartActivity(new Intent(_context, viewType) { Extra = request });
            return true;
        }
    }
}

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxActivity : Activity
    {
        public MvxViewModel ViewModel { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var request = Intent.Extra as MvxViewModelRequest;
            if (request != null)
                ViewModel = new MvxViewModelLoader().LoadViewModel(request);
        }

        public override void SetContentView(int layoutResId)
        {
            base.SetContentView(layoutResId);
            Bind(ContentView);
        }

        /// <summary>Binds each "Click Command" and "Text Property" of the views' local:MvxBind.</summary>
        private void Bind(View view)
        {
            var bindings = view.Attributes == null ? null : view.Attributes.GetAttributeValue(AttributeSet.Local, "MvxBind");
            // Only two forms are read: "Click Command" and "Text Property", and any other first
            // word is taken as a text binding on a TextView. MvvmCross's binding syntax also takes
            // converters and other targets, and binds editable text both ways. Here text flows
            // only from the view model to the view.
            foreach (var binding in (bindings ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = binding.Trim().Split(' ');
                var property = ViewModel.GetType().GetProperty(parts[1]);
                if (parts[0] == "Click")
                {
                    view.Click += (s, e) => ((ICommand)property.GetValue(ViewModel)).Execute(null);
                    continue;
                }
                var textView = (TextView)view;
                textView.Text = Convert.ToString(property.GetValue(ViewModel));
                ViewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == property.Name)
                        textView.Text = Convert.ToString(property.GetValue(ViewModel));
                };
            }
            var group = view as ViewGroup;
            for (var i = 0; group != null && i < group.ChildCount; i++)
                Bind(group.GetChildAt(i));
        }
    }

    /// <summary>Shows its layout while the app's Setup runs in the background, then starts the app.</summary>
    public class MvxSplashScreenActivity : MvxActivity
    {
        private readonly int _resourceId;

        public MvxSplashScreenActivity(int resourceId)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(_resourceId);
            var setupType = GetType().Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Platform.MvxAndroidSetup)));
            var setup = (Platform.MvxAndroidSetup)Activator.CreateInstance(setupType, ApplicationContext);
            Task.Run(() => setup.Initialize()).ContinueWith(t => RunOnUiThread(() =>
            {
                t.Wait();
                Mvx.Resolve<IMvxAppStart>().Start();
            }));
        }
    }
}

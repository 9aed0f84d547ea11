// Replacement for MvvmCross 3's portable CrossCore (Cirrious.CrossCore.*), which no registry
// serves: an IoC container with constructor injection and lazy singletons, type registration by
// name, plugin bootstrap actions and the trace interface, with only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore.IoC;

namespace Cirrious.CrossCore
{
    public static class Mvx
    {
        public static T Resolve<T>() where T : class
        {
            return (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));
        }

        public static bool TryResolve<T>(out T service) where T : class
        {
            var container = MvxSimpleIoCContainer.Instance;
            service = container != null && container.CanResolve(typeof(T)) ? Resolve<T>() : null;
            return service != null;
        }

        public static void RegisterSingleton<T>(T service) where T : class
        {
            MvxSimpleIoCContainer.Instance.RegisterSingleton(typeof(T), service);
        }
    }
}

namespace Cirrious.CrossCore.Core
{
    /// <summary>Runs an action on the UI thread; registered by the platform's setup.</summary>
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }
}

namespace Cirrious.CrossCore.IoC
{
    public class MvxSimpleIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        public static MvxSimpleIoCContainer Instance { get; private set; }

        public static void Initialize()
        {
            Instance = new MvxSimpleIoCContainer();
        }

        public void RegisterSingleton(Type type, object service)
        {
            RegisterResolver(type, () => service);
        }

        public void RegisterResolver(Type type, Func<object> resolver)
        {
            lock (_resolvers) _resolvers[type] = resolver;
        }

        public bool CanResolve(Type type)
        {
            lock (_resolvers) return _resolvers.ContainsKey(type);
        }

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_resolvers)
            {
                // Unlike MvvmCross, which throws its own MvxIoCResolveException, an unregistered
                // type gives InvalidOperationException here.
                if (!_resolvers.TryGetValue(type, out resolver))
                    throw new InvalidOperationException("Nothing is registered for " + type.FullName);
            }
            return resolver();
        }

        /// <summary>Builds the type through its widest public constructor, resolving each parameter.</summary>
        public object IoCConstruct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }

    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; private set; }
        public Type ImplementationType { get; private set; }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            return assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith));
        }

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        /// <summary>One shared instance per implementation, built on first use of any of its interfaces.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                var container = MvxSimpleIoCContainer.Instance;
                var lazy = new Lazy<object>(() => container.IoCConstruct(pair.ImplementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    container.RegisterResolver(serviceType, () => lazy.Value);
            }
        }
    }
}

namespace Cirrious.CrossCore.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    /// <summary>Loads the plugin through the loader's static Instance.</summary>
    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction
        where TPluginLoader : IMvxPluginLoader
    {
        public virtual void Run()
        {
            // Unlike MvvmCross, which loads plugins through its plugin manager, this reads the
            // loader's public static Instance field and calls EnsureLoaded on it directly.
            var instance = typeof(TPluginLoader).GetField("Instance", BindingFlags.Public | BindingFlags.Static);
            ((IMvxPluginLoader)instance.GetValue(null)).EnsureLoaded();
        }
    }
}

namespace Cirrious.CrossCore.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);
        void Trace(MvxTraceLevel level, string tag, string message);
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}

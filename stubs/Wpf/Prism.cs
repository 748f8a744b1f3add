// Replacement for Prism (Prism.Mvvm, Prism.Ioc, Prism.Regions, Prism.Events,
// Prism.Services.Dialogs), which the registry does not serve: a small working version with only
// the members the program calls. A container that builds views and view models with their
// constructor arguments; a region manager whose RequestNavigate shows the named page in the
// region, keeps the journal and gives each view its view model by name (XView -> XViewModel);
// the application base that creates the shell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;
using Prism.Regions;

[assembly: System.Windows.Markup.XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace Prism.Events
{
    public interface IEventAggregator
    {
    }

    /// <summary>
    /// This has no members, unlike Prism's EventAggregator, which hands out events through
    /// GetEvent&lt;TEventType&gt;().
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
    }
}

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// This has no members, unlike Prism's IDialogService, which shows dialogs through Show and
    /// ShowDialog.
    /// </summary>
    public interface IDialogService
    {
    }
}

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        T Resolve<T>();
    }

    public interface IContainerRegistry
    {
        void RegisterInstance<T>(T instance);

        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        void RegisterForNavigation<TView>(string name = null);
    }

    /// <summary>Builds types with their constructor arguments; registered singletons are kept.</summary>
    public class Container : IContainerProvider, IContainerRegistry
    {
        private readonly Dictionary<Type, Type> singletonTypes = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();

        internal readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();

        public Container()
        {
            singletons[typeof(IContainerProvider)] = this;
        }

        public void RegisterInstance<T>(T instance)
        {
            singletons[typeof(T)] = instance;
        }

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            singletonTypes[typeof(TFrom)] = typeof(TTo);
        }

        public void RegisterForNavigation<TView>(string name = null)
        {
            Pages[name ?? typeof(TView).Name] = typeof(TView);
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (singletons.TryGetValue(type, out object instance))
            {
                return instance;
            }
            if (singletonTypes.TryGetValue(type, out Type implementation))
            {
                instance = Create(implementation);
                singletons[type] = instance;
                return instance;
            }
            return Create(type);
        }

        private object Create(Type type)
        {
            ConstructorInfo constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            object[] arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }
}

namespace Prism.Regions
{
    public class NavigationParameters : Dictionary<string, object>
    {
    }

    public interface IRegionNavigationJournal
    {
        bool CanGoBack { get; }

        void GoBack();
    }

    public class NavigationService
    {
        public IRegionNavigationJournal Journal { get; internal set; }
    }

    public class NavigationContext
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationParameters Parameters { get; internal set; }
    }

    public class NavigationResult
    {
        public NavigationContext Context { get; internal set; }

        public bool Result { get; internal set; }
    }

    public interface IRegion
    {
        void RequestNavigate(string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public interface IRegionManager
    {
        IDictionary<string, IRegion> Regions { get; }
    }

    /// <summary>
    /// The regions by name. A ContentControl joins a region through the attached RegionName.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// Because this is static, every RegionManager instance shares one set of regions, unlike
        /// Prism, where each region manager keeps its own region collection.
        /// </summary>
        private static readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        internal static Prism.Ioc.Container Container;

        public IDictionary<string, IRegion> Regions => regions;

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, RegionNameChanged));

        public static string GetRegionName(DependencyObject target)
        {
            return (string)target.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject target, string value)
        {
            target.SetValue(RegionNameProperty, value);
        }

        private static void RegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // Only a ContentControl can host a region here; any other element throws
            // InvalidCastException, while Prism also adapts ItemsControl and Selector hosts.
            regions[(string)e.NewValue] = new Region((ContentControl)target);
        }

        private class Region : IRegion, IRegionNavigationJournal
        {
            private readonly ContentControl host;
            private readonly List<FrameworkElement> journal = new List<FrameworkElement>();

            public Region(ContentControl host)
            {
                this.host = host;
            }

            public bool CanGoBack => journal.Count > 1;

            public void GoBack()
            {
                if (CanGoBack)
                {
                    journal.RemoveAt(journal.Count - 1);
                    host.Content = journal[journal.Count - 1];
                }
            }

            public void RequestNavigate(string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
            {
                NavigationResult result = new NavigationResult
                {
                    Context = new NavigationContext
                    {
                        NavigationService = new NavigationService { Journal = this },
                        Parameters = navigationParameters,
                    },
                };
                if (Container.Pages.TryGetValue(target, out Type viewType))
                {
                    FrameworkElement view = (FrameworkElement)Container.Resolve(viewType);
                    Type viewModelType = viewType.Assembly.GetType(viewType.FullName.Replace(".Views.", ".ViewModels.") + "Model");
                    if (viewModelType != null)
                    {
                        view.DataContext = Container.Resolve(viewModelType);
                    }
                    journal.Add(view);
                    host.Content = view;
                    result.Result = true;
                }
                navigationCallback?.Invoke(result);
            }
        }
    }
}

namespace Prism
{
    /// <summary>The application base: registers the types, creates the shell and shows it.</summary>
    public abstract class PrismApplication : Application
    {
        protected IContainerProvider Container { get; private set; }

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Prism.Ioc.Container container = new Prism.Ioc.Container();
            RegionManager.Container = container;
            Container = container;
            container.RegisterInstance<IRegionManager>(new RegionManager());
            container.RegisterSingleton<Prism.Events.IEventAggregator, Prism.Events.EventAggregator>();
            RegisterTypes(container);
            MainWindow = CreateShell();
            OnInitialized();
        }
    }
}

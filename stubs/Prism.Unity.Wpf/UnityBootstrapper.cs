// Stand-in for Prism.Unity.UnityBootstrapper (Prism.Unity.Wpf.dll, Prism 6) over the Unity 5 container.
using System;
using System.Windows;
using Prism.Events;
using Prism.Modularity;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
    /// <summary>
    /// Starts the application: Run builds and fills the module catalog, builds and configures the
    /// container, creates and initializes the shell, then initializes the catalog's modules.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            ModuleCatalog = new ModuleCatalog();
            ConfigureModuleCatalog();
            Container = new UnityContainer();
            ConfigureContainer();
            Shell = CreateShell();
            if (Shell != null)
                InitializeShell();
            InitializeModules();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        /// <summary>
        /// Registers the module catalog and a single event aggregator.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance(ModuleCatalog);
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        /// <summary>
        /// Builds each module of the catalog through the container and initializes it.
        /// </summary>
        protected virtual void InitializeModules()
        {
            foreach (var info in ModuleCatalog.Modules)
                ((IModule)Container.Resolve(Type.GetType(info.ModuleType, true))).Initialize();
        }
    }
}

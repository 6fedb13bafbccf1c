/*
 * Starts the program under Prism with a Unity container: it adds the components module, shares one
 * event aggregator, and shows the sign-in window first.
 */
using Client.Wpf.Shell.Views;
using Unity;
using Unity.Lifetime;
using Prism.Modularity;
using Prism.Unity;
using System.Windows;
using Client.Modules.Components;
using Prism.Events;
using Client.Common.Base;

namespace Client.Wpf.Shell
{
    /// <summary>
    /// 容器类初始化
    /// </summary>
    class Bootstrapper : UnityBootstrapper
    {
        /// <summary>
        /// 创建主窗体
        /// </summary>
        /// <returns></returns>
        protected override System.Windows.DependencyObject CreateShell()
        {
            // Done before the sign-in window is resolved, so the static helper holds the
            // container's aggregator before any window exists.
            EventAggregatorHelper.EventAggregator = Container.Resolve<IEventAggregator>();

            return this.Container.Resolve<LoginMain>();
        }

        protected override void InitializeShell()
        {
            // WPF makes the first window created the main window, so this shows the sign-in
            // window; LoadLoginAction later hands MainWindow to the floating window.
            Application.Current.MainWindow.Show();
        }
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            // The base call must run first, since it registers the aggregator resolved here; the
            // name "EventAggregator" then resolves to that same instance.
            Container.RegisterInstance(typeof(IEventAggregator), "EventAggregator", Container.Resolve<IEventAggregator>(),
                            new ContainerControlledLifetimeManager());
        }
        /// <summary>
        /// 配置模块目录
        /// </summary>
        protected override void ConfigureModuleCatalog()
        {
            ((ModuleCatalog)this.ModuleCatalog).AddModule(typeof(ComponentsModule));
        }
    }
}

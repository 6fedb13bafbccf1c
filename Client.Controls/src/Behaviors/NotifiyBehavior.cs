/*
 * Shows a Windows Forms tray icon for as long as the behavior is attached to a WPF element.
 * OnAttached creates the icon with the Text value and an icon from either a custom .ico file or an
 * embedded resource chosen by DomainType. Tray clicks are re-raised as bubbling WPF routed events
 * on AssociatedObject. Left click sends "ShowOrHideFloatWindow", right click opens NotifyMenus,
 * and double click restores the main window or sends "ShowMemoriesAndFiles". A "DisposeNotify"
 * message closes local data and ends the process. The icon is disposed when the dispatcher shuts
 * down or the behavior detaches.
 */
using Client.Common.Base;
using Client.Common.Prism;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Lib.Log;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Threading;
using Application = System.Windows.Application;

namespace Client.Controls.Behaviors
{
    public class NotifiyBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty NotifyMenusProperty =
            DependencyProperty.Register("NotifyMenus", typeof(ContextMenu), typeof(NotifiyBehavior), new PropertyMetadata(null, (sender, ee) =>
            {
            }));

        /// <summary>
        /// NotifyMenus must be set before a non-null NotifyMenuItems, because the menu is
        /// dereferenced without a check. The new collection becomes that menu's ItemsSource.
        /// </summary>
        public static readonly DependencyProperty NotifyMenuItemsProperty =
            DependencyProperty.Register("NotifyMenuItems", typeof(ObservableCollection<MenuInfoVModel>), typeof(NotifiyBehavior), new PropertyMetadata(null, (d, e) =>
            {
                if (e.NewValue != null)
                {
                    var menus = (d as NotifiyBehavior).NotifyMenus;
                    menus.ItemsSource = e.NewValue as ObservableCollection<MenuInfoVModel>;
                }
            }));

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private Prism.Events.SubscriptionToken disposeNotifyToken;

        /// <summary>
        /// Handlers are added through the MouseClick and MouseDoubleClick accessors below. Those
        /// accessors dereference AssociatedObject, so subscribing only works after attach.
        /// </summary>
        public static readonly RoutedEvent MouseClickEvent =
             EventManager.RegisterRoutedEvent(
                 "MouseClick", RoutingStrategy.Bubble, typeof(MouseButtonEventHandler), typeof(NotifiyBehavior));

        public static readonly RoutedEvent MouseDoubleClickEvent =
            EventManager.RegisterRoutedEvent(
                "MouseDoubleClick", RoutingStrategy.Bubble, typeof(MouseButtonEventHandler), typeof(NotifiyBehavior));


        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(NotifiyBehavior));

        /// <summary>
        /// This callback updates the tray text only once the icon exists; before attach, OnAttached
        /// copies Text into the icon.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(NotifiyBehavior),
                new PropertyMetadata("", (d, e) =>
                {
                    if (e.NewValue != null && (d as NotifiyBehavior).notifyIcon != null)
                    {
                        (d as NotifiyBehavior).notifyIcon.Text = e.NewValue.ToString();
                    }
                }));

        public ContextMenu NotifyMenus
        {
            get => (ContextMenu)GetValue(NotifyMenusProperty);
            set => SetValue(NotifyMenusProperty, value);
        }

        public ObservableCollection<MenuInfoVModel> NotifyMenuItems
        {
            get => (ObservableCollection<MenuInfoVModel>)GetValue(NotifyMenuItemsProperty);
            set => SetValue(NotifyMenuItemsProperty, value);
        }


        public event MouseButtonEventHandler MouseClick
        {
            add => AssociatedObject.AddHandler(MouseClickEvent, value);
            remove => AssociatedObject.RemoveHandler(MouseClickEvent, value);
        }


        public event MouseButtonEventHandler MouseDoubleClick
        {
            add => AssociatedObject.AddHandler(MouseDoubleClickEvent, value);
            remove => AssociatedObject.RemoveHandler(MouseDoubleClickEvent, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Text = Text;
            // The default is a pack resource in Client.Common named after the DomainType value,
            // for example "<value>.ico" under Images/ComLogin.
            var iconPath = $"/Client.Common;component/Images/ComLogin/{CacheService.Current.DomainType.ToString()}.ico";

            if (CacheService.Current.IsCustom)
            {
                // For custom builds, the first CustomFiles entry whose lowercased name contains
                // ".ico" is loaded as a file path. Without such an entry, the resource path is
                // used. Icon loading is skipped in the designer.
                if (CacheService.Current.CustomFiles.Any(X => X.ToLower().Contains(".ico")))
                {
                    iconPath = CacheService.Current.CustomFiles.FirstOrDefault(X => X.ToLower().Contains(".ico"));
                    if (!DesignerProperties.GetIsInDesignMode(this))
                        notifyIcon.Icon = FromImageSource(iconPath, true);
                }
                else if (!DesignerProperties.GetIsInDesignMode(this))
                    notifyIcon.Icon = FromImageSource(iconPath);
            }
            else if (!DesignerProperties.GetIsInDesignMode(this))
                notifyIcon.Icon = FromImageSource(iconPath);

            notifyIcon.Visible = true;

            // An empty WinForms menu is assigned, and the WPF NotifyMenus is opened by hand on
            // right click.
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu();
            notifyIcon.MouseDoubleClick += OnMouseDoubleClick;
            // Both handlers run for every click, in the order they were added: first the
            // lock-aware actions, then the routed MouseClick event.
            notifyIcon.MouseClick += NotifyIcon_MouseClick;
            notifyIcon.MouseClick += OnMouseClick;
            Dispatcher.ShutdownStarted += OnDispatcherShutdownStarted;
            // The handler gets a file path from HandleCloseCTCS and disposes the icon. If the path
            // is non-empty, it deletes the domain database. Any exception is logged, and the
            // finally block always logs the process id and calls Environment.Exit, so the process
            // ends even when closing fails.
            disposeNotifyToken = EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("DisposeNotify", (Arg) =>
              {
                  try
                  {
                      LocalClientService service = new LocalClientService();
                     var currentFile = service.HandleCloseCTCS();
                      notifyIcon.Dispose();
                      if (!string.IsNullOrEmpty(currentFile))
                      {
                          STSHelper.DeleteDomainDB(currentFile);
                      }                      
                  }
                  catch (Exception ex)
                  {
                      Log.Info("Close Error->", ex);
                  }
                  finally
                  {
                      Log.Info("Application Exited! Process ID->"+Process.GetCurrentProcess().Id.ToString());
                      Environment.Exit(Environment.ExitCode);
                  }
              }, true);
        }

        /// <summary>
        /// Removes the tray icon and releases the shutdown handler and the "DisposeNotify"
        /// subscription.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            Dispatcher.ShutdownStarted -= OnDispatcherShutdownStarted;
            // Unsubscribes with the same "DisposeNotify" key and the token stored in OnAttached.
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Unsubscribe("DisposeNotify", disposeNotifyToken);
            notifyIcon.Dispose();
        }

        public bool HasLogin
        {
            get { return (bool)GetValue(HasLoginProperty); }
            set { SetValue(HasLoginProperty, value); }
        }

        public static readonly DependencyProperty HasLoginProperty =
            DependencyProperty.Register("HasLogin", typeof(bool), typeof(NotifiyBehavior), new PropertyMetadata(false));

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            notifyIcon.Dispose();
        }

        private void NotifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // While locked, tray clicks trigger none of these actions. OnMouseClick, being a
            // separate handler, still raises the routed MouseClick event.
            if (Client.Base.ModelBase.LockHelper.LockInfo.IsLocked)
            {
                return;
            }
            if (e != null && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Log.Info("NotifyIcon_MouseClick->ShowOrHideFloatWindow");
                MessageBase.NotifyObject("ShowOrHideFloatWindow", true); //left click
            }

            if (e != null && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var menu = NotifyMenus;
                if (menu != null)
                {
                    menu.IsOpen = true;
                    // StaysOpen is set to false so the menu closes when the user clicks elsewhere.
                    menu.StaysOpen = false;
                }
            }
        }

        /// <summary>
        /// Dispatcher关闭时
        /// </summary>
        private void OnDispatcherShutdownStarted(object sender, EventArgs e)
        {
            notifyIcon.Dispose();
        }

        /// <summary>
        /// 双击时
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Client.Base.ModelBase.LockHelper.LockInfo.IsLocked)
            {
                return;
            }
            // The routed event is raised before the lock-independent branch below. ToMouseButton
            // throws for values such as MouseButtons.None.
            OnRaiseEvent(MouseDoubleClickEvent, new MouseButtonEventArgs(InputManager.Current.PrimaryMouseDevice, 0, ToMouseButton(e.Button)));
            // In the ShowMemory view, a double click only restores a minimized main window to
            // Maximized and sends no message.
            if (CacheService.Current.ViewProcess == CurrentViewProcess.ShowMemory)//如果是忆
            {
                if (System.Windows.Application.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    System.Windows.Application.Current.MainWindow.WindowState = WindowState.Maximized;
                }
                return;
            }
            MessageBase.NotifyObject("ShowMemoriesAndFiles", true); //double Click
        }

        /// <summary>
        /// 鼠标单击托盘
        /// </summary>
        private void OnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnRaiseEvent(MouseClickEvent, new MouseButtonEventArgs(InputManager.Current.PrimaryMouseDevice, 0, ToMouseButton(e.Button)));
        }

        private void OnRaiseEvent(RoutedEvent handler, MouseButtonEventArgs e)
        {
            e.RoutedEvent = handler;

            AssociatedObject.RaiseEvent(e);
        }

        #region 依赖属性

        /// <summary>
        /// 托盘图标
        /// </summary>
        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// 托盘显示文本
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 获取需要的图标
        /// </summary>
        /// <param name="icon">地址</param>
        /// <returns></returns>
        private static System.Drawing.Icon FromImageSource(string icon, bool isfile = false)
        {
            // A null path gives a null icon; when isfile is true the string is treated as a file
            // path, otherwise it is resolved as an application resource stream.
            if (icon == null) return null;
            if (isfile)
            {
                return new System.Drawing.Icon(icon);
            }
            var image = new System.Uri(icon.ToString(), System.UriKind.RelativeOrAbsolute);
            return new System.Drawing.Icon(System.Windows.Application.GetResourceStream(image).Stream);
        }

        /// <summary>
        /// 转换是否可见
        /// </summary>
        /// <param name="visibility"></param>
        /// <returns></returns>
        private static bool FromVisibility(Visibility visibility)
        {
            return visibility == Visibility.Visible;
        }


        /// <summary>
        /// Maps each single WinForms button to its WPF counterpart; None or any other value throws
        /// InvalidOperationException.
        /// </summary>
        private MouseButton ToMouseButton(System.Windows.Forms.MouseButtons button)
        {
            switch (button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    return MouseButton.Left;
                case System.Windows.Forms.MouseButtons.Right:
                    return MouseButton.Right;
                case System.Windows.Forms.MouseButtons.Middle:
                    return MouseButton.Middle;
                case System.Windows.Forms.MouseButtons.XButton1:
                    return MouseButton.XButton1;
                case System.Windows.Forms.MouseButtons.XButton2:
                    return MouseButton.XButton2;
                default:
                    throw new InvalidOperationException();
            }
        }

        #endregion
    }
}

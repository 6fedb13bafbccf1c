/*
 * Connects elements and windows to the lock-screen state kept in LockHelper.LockInfo. The
 * behaviors act only when the cached client is an off version of the Customer type with a positive
 * lock time; LockAppBehavior also requires the Edit view. LockAppBehavior calls
 * LockAppHelper.AttchedObservableKeyMouse or DetachedObservableKeyMouse for its element on Loaded
 * and Unloaded, or when Enabled changes. The two AlwaysUnLock behaviors clear IsLockApp when their
 * window loads and send an "UpdateLockStatus" message when it unloads. Every condition is read
 * again at event time, so changes to CacheService.Current after attach are taken into account.
 */
using Client.Base.ModelBase;
using Client.Controls.Base;
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// 锁屏
    /// </summary>
    public class LockAppBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The change callback does nothing while AssociatedObject is null. An Enabled value set in
        /// XAML before attach is therefore handled by OnAttached instead, and later changes are
        /// handled here.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
              DependencyProperty.Register("Enabled", typeof(Boolean), typeof(LockAppBehavior), new PropertyMetadata(false, (s, e) =>
              {
                  if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Service.StaticService.CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.Edit && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0)
                     {
                      if (s is LockAppBehavior behavior)
                      {
                          if (e.NewValue is Boolean value)
                              if (behavior.AssociatedObject != null)
                              {
                                  if (value == true)
                                      LockAppHelper.AttchedObservableKeyMouse(behavior.AssociatedObject);
                                  else
                                      LockAppHelper.DetachedObservableKeyMouse(behavior.AssociatedObject);
                              }
                      }
                  }
              }));
        public Boolean Enabled
        {
            get => (Boolean)GetValue(EnabledProperty);
            set => SetValue(EnabledProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The handlers are hooked only if these conditions already hold at attach time and
            // Enabled is true. This check leaves out LockTimeinMinutes, which each handler tests
            // again.
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Service.StaticService.CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.Edit && Enabled == true)
            {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
                AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            }


        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            // Undoes the Loaded attach only under the same conditions, so input watching started
            // here is stopped when the element leaves the tree.
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Service.StaticService.CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.Edit && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0 && Enabled == true)
            {
                {
                    LockAppHelper.DetachedObservableKeyMouse(AssociatedObject);
                }
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again after a reload, and each time it calls
            // AttchedObservableKeyMouse again.
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Service.StaticService.CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.Edit && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0 && Enabled == true)
            {
                 LockAppHelper.AttchedObservableKeyMouse(AssociatedObject);
            }
        }


        /// <summary>
        /// Removes the Loaded and Unloaded handlers and stops watching this element's input.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            // This runs whether or not the handlers were ever hooked.
            LockAppHelper.DetachedObservableKeyMouse(AssociatedObject);
        }
    }


    /// <summary>
    /// 不管多少秒都不锁界面
    /// </summary>
    public class AlwaysUnLockCurrentBehavior : Behavior<Window>
    {
        /// <summary>
        /// The handlers are hooked unconditionally, and the lock conditions are tested only when
        /// the window loads or unloads.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0)
            {
                // Sends the "UpdateLockStatus" message with an empty payload when the window goes
                // away.
                Client.Common.Base.MessageBase.Notify("UpdateLockStatus", "");
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Resets IsLockApp only when it is currently true, so a window carrying this behavior
            // is not opened in a locked state.
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0 && Client.Base.ModelBase.LockHelper.LockInfo.IsLockApp)
                Client.Base.ModelBase.LockHelper.LockInfo.IsLockApp = false;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }

    /// <summary>
    /// Does the same work as AlwaysUnLockCurrentBehavior, but for the window that contains the
    /// element.
    /// </summary>
    public class AlwaysUnLockParentWindowBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // The window is looked up during attach. If the element is not yet in a window, it is
            // looked up again once the element loads.
            var window = Window.GetWindow(AssociatedObject);
            // If the element is itself a Window, nothing is hooked.
            if (AssociatedObject != null && !(AssociatedObject is Window) && window is Window)
            {
                window.Loaded += AssociatedObject_Loaded;
                window.Unloaded += AssociatedObject_Unloaded;
            }
            else if (AssociatedObject != null && !(AssociatedObject is Window))
                AssociatedObject.Loaded += Element_Loaded;

        }

        /// <summary>
        /// The element loads together with its window, so the window's Loaded step runs here and
        /// only its Unloaded is hooked.
        /// </summary>
        private void Element_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(AssociatedObject);
            if (window != null)
            {
                // The handler removes itself, so the window's handlers are attached only once even
                // if the element loads again.
                AssociatedObject.Loaded -= Element_Loaded;
                window.Unloaded += AssociatedObject_Unloaded;
                // The window is passed as the sender, and the Loaded handler ignores the sender.
                AssociatedObject_Loaded(window, e);
            }
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0)
            {
                Client.Common.Base.MessageBase.Notify("UpdateLockStatus", "");
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            if (Client.Service.StaticService.CacheService.Current.IsOffVersion && Client.Service.StaticService.CacheService.Current.OffType == Service.StaticService.OffType.Customer && Client.Base.ModelBase.LockHelper.LockInfo.LockTimeinMinutes > 0 && Client.Base.ModelBase.LockHelper.LockInfo.IsLockApp)
                Client.Base.ModelBase.LockHelper.LockInfo.IsLockApp = false;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}

/*
 * Locks the application after LockTimeinMinutes without user input, using two timers held in
 * static fields. Each attached element gets a throttled stream of its preview mouse and key
 * events. SetObserverableMerge rebuilds one subscription over all of these streams whenever an
 * element is attached or detached. An input arms an idle timeout if none is armed, every later
 * input resets it, and Lock is called when it expires; each input also cancels the start timer.
 * The start timer is begun by BeginStartObservable and toggled by IsLockApp changes, and it locks
 * after the lock time even if no input ever comes.
 */
using Client.Common.Base;
using Client.Service.StaticService;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using LockHelper = Client.Base.ModelBase.LockHelper;

namespace Client.Controls.Base
{
    public class LockAppHelper
    {
        private const int lockTimeInSeconds = 5;
        /// <summary>
        /// Throttle window in seconds for each input stream and for IsLockApp changes; a stream
        /// emits only after this long without a new event of its kind.
        /// </summary>
        private const double DelaySeconds = 0.5;
        private static IObservable<EventArgs> CombinedLasted;
        /// <summary>
        /// Subscription for the idle timeout; it is null while no timeout is armed, which lets the
        /// next input arm a new one.
        /// </summary>
        private static IDisposable observableWithTimeout;
        private static IDisposable CombinedLastedDisposed;

        public LockAppHelper()
        {
        }

        /// <summary> 
        /// 构建键盘鼠标监视器 
        /// </summary> 
        private static ObservableKeyMouseEvents BuildKeyMouseMonitor(object target)
        {
            //鼠标移动 
            IObservable<EventArgs> PreviewMouseMove = Observable.FromEventPattern<EventArgs>(target, "PreviewMouseMove")
                .Select(t => t.EventArgs)
                .Throttle(TimeSpan.FromSeconds(DelaySeconds))
                .DistinctUntilChanged();

            //鼠标按下 
            IObservable<EventArgs> PreviewMouseDown = Observable.FromEventPattern<EventArgs>(target, "PreviewMouseDown")
                .Select(t => t.EventArgs)
                .Throttle(TimeSpan.FromSeconds(DelaySeconds))
                .DistinctUntilChanged();

            //鼠标松开 
            IObservable<EventArgs> PreviewMouseUp = Observable.FromEventPattern<EventArgs>(target, "PreviewMouseUp")
                .Select(t => t.EventArgs)
                .Throttle(TimeSpan.FromSeconds(DelaySeconds))
                .DistinctUntilChanged();

            //按键按下 
            IObservable<EventArgs> PreviewKeyDown = Observable.FromEventPattern<EventArgs>(target, "PreviewKeyDown")
                .Select(t => t.EventArgs)
                .Throttle(TimeSpan.FromSeconds(DelaySeconds))
                .DistinctUntilChanged();

            //按键松开 
            IObservable<EventArgs> PreviewKeyUp = Observable.FromEventPattern<EventArgs>(target, "PreviewKeyUp")
                .Select(t => t.EventArgs)
                .Throttle(TimeSpan.FromSeconds(DelaySeconds))
                .DistinctUntilChanged();

            // Throttle lets each stream emit only after DelaySeconds without another event of its
            // kind, so a run of mouse moves counts as one input.
            return new ObservableKeyMouseEvents()
            {
                PreviewMouseMove = PreviewMouseMove,
                PreviewKeyDown = PreviewKeyDown,
                PreviewKeyUp = PreviewKeyUp,
                PreviewMouseDown = PreviewMouseDown,
                PreviewMouseUp = PreviewMouseUp
            };
        }

        public static List<DependencyObject> AttchedElements { get; set; } = new List<DependencyObject>();
        /// <summary>
        /// Attaching the same object twice is ignored, so each element contributes one set of
        /// streams; every new attach rebuilds the combined subscription and drops any armed idle
        /// timeout.
        /// </summary>
        public static void AttchedObservableKeyMouse(object AssociatedObject)
        {
            if (!AttchedElements.Contains<object>(AssociatedObject))
            {
                AttchedElements.Add(AssociatedObject as DependencyObject);
                ObservableKeyMouseEvents ObservableMonitor = BuildKeyMouseMonitor(AssociatedObject);
                IObservable<EventArgs> MergeObservable = ObservableMonitor.MergeToObservable();
                AttchedObservable.SetObservableEvents(AssociatedObject as DependencyObject, MergeObservable);
                SetObserverableMerge();
            }
        }
        /// <summary>
        /// Clearing the stored stream before the rebuild stops the element's events from counting
        /// as activity; objects that were never attached are ignored.
        /// </summary>
        public static void DetachedObservableKeyMouse(object AssociatedObject)
        {
            if (AttchedElements.Contains<object>(AssociatedObject))
            {
                AttchedElements.Remove(AssociatedObject as DependencyObject);
                (AssociatedObject as DependencyObject).ClearValue(AttchedObservable.ObservableEventsProperty);
                SetObserverableMerge();
            }
        }

        private static void SetObserverableMerge()
        {
            // 所有元素的事件轨迹列表 
            List<IObservable<EventArgs>> tTraceList = AttchedElements.Where(X => AttchedObservable.GetObservableEvents(X) != null).Select(X =>
              AttchedObservable.GetObservableEvents(X)).ToList();


            // Stopping first disposes the old subscription and any armed idle timeout, so after a
            // rebuild the countdown starts again at the next input; with no elements left,
            // monitoring stays off.
            StopMonitorLock();
            // Aggregate folds the list pairwise, so three streams a, b and c become Merge(Merge(a,
            // b), c), which emits whenever any element sees input.
            if (tTraceList.Any())
            {
                // 把事件轨迹汇总成一个 
                CombinedLasted = tTraceList.Aggregate((previous, next) => Observable.Merge(previous, next));
                if (CombinedLastedDisposed != null)
                {
                    CombinedLastedDisposed.Dispose();
                    CombinedLastedDisposed = null;
                }

                CombinedLastedDisposed = CombinedLasted.ObserveOn(SynchronizationContext.Current).Subscribe(token =>
                {
                    // A lock time of zero means locking is off, so no timer is armed.
                    if (observableWithTimeout == null && LockHelper.LockInfo.LockTimeinMinutes > 0)
                    {
                        // Timeout resubscribes to CombinedLasted and errors after the lock time
                        // passes without input, and each later input resets it; with
                        // LockTimeinMinutes = 10, ten quiet minutes reach the error handler.
                        observableWithTimeout = CombinedLasted.Timeout(TimeSpan.FromMinutes(LockHelper.LockInfo.LockTimeinMinutes))
                      .ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                      {

                      }, ex =>
                      {
                          // Disposing and clearing before Lock lets the next input after the
                          // dialog arm a fresh timeout.
                          observableWithTimeout.Dispose();
                          observableWithTimeout = null;
                          Lib.Log.Log.Info("It's time to lock application ->" + DateTime.Now.ToString());
                          Lock();
                      });
                    }
                    Console.WriteLine("User Opration in TELBEZO rencently！CombinedLastedDisposed" + DateTime.Now.ToString());
                    Lib.Log.Log.Info("User Opration in TELBEZO rencently！CombinedLastedDisposed" + DateTime.Now.ToString());
                    // Any input cancels the start timer, leaving only the idle timeout able to
                    // lock.
                    if (startDispose != null)
                    {
                        Lib.Log.Log.Info("User Opration in TELBEZO rencently！startDispose disposed！" + DateTime.Now.ToString());
                        DisposeStartObserverble();
                    }
                });
            }
        }


        private static void Lock()
        {
            // Notify "TELBEZOLocked" first so listeners react before the modal confirm blocks. The OK
            // choice restarts the app; the cancel choice exits it.
            MessageBase.Notify("TELBEZOLocked");
            // Confirm runs the dialog through Dispatcher.Invoke and ShowDialog, so it returns only
            // after the dialog closes and its callback has run; IsLocked is true for as long as
            // the lock dialog is up.
            LockHelper.LockInfo.IsLocked = true;
            // ConfirmType.Lock gives this dialog the logout label on the OK button and the exit
            // label on the cancel button.
            RequestViewHelper.Confirm(LangHelper.Language.StringView_LocakedApplicationTips, () =>
            {
                Log.Info("User Ensure Lock To Restart TELBEZO.");
                MessageBase.Notify("HandleRestart");
            }, () =>
            {
                Log.Info("User Cancel Lock To Exit TELBEZO.");
                MessageBase.Notify("DisposeNotify");
            }, ConfirmType.Lock);
            LockHelper.LockInfo.IsLocked = false;
        }



        private static IDisposable startDispose { get; set; }
        private static IObservable<Task> startObservable { get; set; }
        private static IObservable<Task> startTimeoutObservable { get; set; }

        /// <summary>
        /// Starts or stops the start timer on each distinct IsLockApp change, throttled by 0.5 s. A
        /// true value always restarts it from zero. Dialogs clear IsLockApp while they are open and
        /// send UpdateLockStatus once closed, which sets it again.
        /// </summary>
        public static void MonitorIsLockApp()
        {
            // Closing a dialog sends UpdateLockStatus, which sets IsLockApp back to true and so
            // restarts the start timer through the subscription below.
            MessageReceiver.MessageReceive(null, "UpdateLockStatus", arg => LockHelper.LockInfo.IsLockApp = true);
            // Because of Throttle and DistinctUntilChanged, a dialog opened and closed within 0.5
            // s produces no change when IsLockApp was already true, so the running start timer is
            // neither stopped nor restarted.
            Observable.FromEventPattern<PropertyChangedEventArgs>(LockHelper.LockInfo, "PropertyChanged")
     .Where(b => b.EventArgs.PropertyName == "IsLockApp")
     .Select(_ => LockHelper.LockInfo.IsLockApp)
     .Throttle(TimeSpan.FromSeconds(DelaySeconds))
     .DistinctUntilChanged()
     .ObserveOn(Application.Current.Dispatcher).Subscribe(t =>
     {
         if (t)
         {
             DisposeStartObserverble();
             BeginStartObservable();
         }
         else
         {
             Lib.Log.Log.Info("DisposeStartObserverble->" + DateTime.Now.ToString());
             DisposeStartObserverble();
         }
     });
        }

        /// <summary>
        /// Runs only in the off version with the MagicTrans type and a positive lock time;
        /// otherwise nothing is started.
        /// </summary>
        public static void BeginStartObservable()
        {
            if (CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.MagicTrans && LockHelper.LockInfo.LockTimeinMinutes > 0)
            {
                Lib.Log.Log.Info("BeginStartObservable->" + DateTime.Now.ToString());
                startObservable = Observable.Start(async () =>
                {
                    await Task.CompletedTask;
                });
                // The value is delayed one minute past the timeout, so Timeout always errors
                // first; with LockTimeinMinutes = 10 the value would come at 11 minutes, but the
                // error comes at 10, and the app locks then unless input cancels it.
                startTimeoutObservable = startObservable.Delay(TimeSpan.FromMinutes(LockHelper.LockInfo.LockTimeinMinutes + 1)).Timeout(TimeSpan.FromMinutes(LockHelper.LockInfo.LockTimeinMinutes));
                startDispose = startTimeoutObservable.ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                }, ex =>
                {
                    startTimeoutObservable = null;
                    startObservable = null;
                    // The timer records are cleared before Lock, so input during or after the lock
                    // dialog finds no start timer left to cancel.
                    if (startDispose != null)
                    {
                        startDispose.Dispose();
                        startDispose = null;
                        Lib.Log.Log.Info("It's time to lock application (BeginStartObservable)->" + DateTime.Now.ToString());
                        Lock();
                    }
                });
            }
        }
        /// <summary>
        /// Disposing the subscription cancels the pending timeout, so no lock follows; calling this
        /// with no timer running only resets the fields to null.
        /// </summary>
        public static void DisposeStartObserverble()
        {
            startTimeoutObservable = null;
            if (startObservable != null)
            {
                startObservable = null;
            }
            if (startDispose != null)
            {
                startDispose.Dispose();
            }
            startDispose = null;
        }

        /// <summary>
        /// Turns off input-driven locking until SetObserverableMerge runs again: the merged stream
        /// is dropped and both its subscription and the idle timeout are disposed. The start timer
        /// is left running.
        /// </summary>
        public static void StopMonitorLock()
        {
            if (CombinedLasted != null)
            {
                CombinedLasted = null;
            }

            if (CombinedLastedDisposed != null)
            {
                CombinedLastedDisposed.Dispose();
            }
            CombinedLastedDisposed = null;
            if (observableWithTimeout != null)
            {
                observableWithTimeout.Dispose();
            }
            observableWithTimeout = null;
        }
    }
}

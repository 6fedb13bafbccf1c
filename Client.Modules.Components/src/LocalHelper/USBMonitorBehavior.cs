/*
 * Attaches to a WPF window and, only in the offline build whose OffType is OffMiXin, starts
 * watching USB device-interface events once the window has loaded. Add and remove events are
 * throttled, the vendor and product IDs are parsed from the device name as decimal strings, and
 * they are compared with the IDs held by FingerHelper.Figure. An arrival while those IDs are unset
 * awaits Init, and a removal of the matching device calls GetDevicePid.
 */
using Client.Service.StaticService;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interactivity;
using UsbMonitor;

namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// 配置USB监视
    /// </summary>
    public class USBMonitorBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            if (CacheService.Current.IsOffVersion)
            {
                if (CacheService.Current.OffType == OffType.OffMiXin)
                {
                    this.AssociatedObject.Loaded += AssociatedObject_Loaded;
                }

            }

        }

        /// <summary>
        /// Disposing this subscription stops the event handling.
        /// </summary>
        private IDisposable MonitorUSB
        {
            get;
            set;
        }


        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            InitUSBMonitor();
        }


        private void InitUSBMonitor()
        {
            var usbMonitor = new UsbMonitorManager(AssociatedObject, true);
            // Throttle passes only the last event after 0.2 s of quiet, so a remove followed
            // quickly by an add is handled as the add alone.
            this.MonitorUSB = Observable.FromEventPattern<UsbEventDeviceInterfaceArgs>(usbMonitor, "UsbDeviceInterface").
                Where(a => a.EventArgs.Action == ChangeType.medAdd || a.EventArgs.Action == ChangeType.medRemove).
                Select(a => a).Throttle(TimeSpan.FromSeconds(0.2)).
                Subscribe(async X =>
           {
               Console.WriteLine(X.EventArgs.Action.ToString());
               Console.WriteLine(X.EventArgs.Name.ToString());
               string deviceName = X.EventArgs.Name;

               // Only device names with a USB#VID_xxxx&PID_xxxx segment are parsed (a root hub has
               // none), and VID and PID are read from it.
               string patternsleq = @"USB#VID_[0-9A-Fa-f]+&PID_[0-9A-Fa-f]+[^#]*#";
               var matches = Regex.IsMatch(deviceName, patternsleq);
               if (matches)
               {
                   patternsleq = @"(?<=\#VID_)(.*)(?=\&)";
                   // The greedy (.*) can run past the first '&', so splitting on '&' and '#' trims
                   // the match to the ID; likewise "…&PID_3C4D#…" yields "3C4D", which becomes
                   // "15437".
                   string _VID = Regex.Match(deviceName, patternsleq).Value.Split('&').First().Split('#').First();
                   // The hex ID is stored as a decimal string, e.g. hex 1A2B becomes "6699", to
                   // compare with FingerHelper values.
                   _VID = Convert.ToInt32(_VID, 16).ToString();

                   patternsleq = @"(?<=\&PID_)(.*)(?=\#)";
                   string _PID = Regex.Match(deviceName, patternsleq).Value.Split('#').First().Split('&').First();
                   _PID = Convert.ToInt32(_PID, 16).ToString();
                   // Init is awaited, so the comparison below uses whatever IDs it sets; a removal
                   // never triggers Init.
                   if (FingerHelper.Figure.VID == null || FingerHelper.Figure.PID == null)
                   {
                       if (X.EventArgs.Action == ChangeType.medAdd)
                       {
                           await FingerHelper.Figure.Init();                          
                       }
                   }

                   if ((_VID == FingerHelper.Figure.VID) && (_PID == FingerHelper.Figure.PID))
                   {
                       if (X.EventArgs.Action == ChangeType.medRemove)
                       {
                           FingerHelper.Figure._Device.GetDevicePid();
                           
                       }
                  
                   }
               }
           });

        }


        private void UsbMonitor_UsbDeviceInterface(object sender, UsbEventDeviceInterfaceArgs e)
        {
        }
    }
}

// Stand-in for UsbMonitor's UsbMonitorManager and its device-interface event. Nothing watches the
// machine's USB ports: an event is raised by a test's own call to RaiseUsbDeviceInterface, on every
// monitor started for a window that is still open.
using System;
using System.Collections.Generic;
using System.Windows;

namespace UsbMonitor
{
    /// <summary>
    /// The device-change codes Windows sends (DBT_DEVICEARRIVAL, DBT_DEVICEREMOVECOMPLETE).
    /// </summary>
    public enum UsbDeviceChangeEvent
    {
        Arrival = 0x8000,
        RemoveComplete = 0x8004
    }

    /// <summary>
    /// The same codes under the names some callers use.
    /// </summary>
    public static class ChangeType
    {
        public const UsbDeviceChangeEvent medAdd = UsbDeviceChangeEvent.Arrival;
        public const UsbDeviceChangeEvent medRemove = UsbDeviceChangeEvent.RemoveComplete;
    }

    public class UsbEventDeviceInterfaceArgs : EventArgs
    {
        public UsbEventDeviceInterfaceArgs(UsbDeviceChangeEvent action, string name)
        {
            Action = action;
            Name = name;
        }

        public UsbDeviceChangeEvent Action { get; }

        /// <summary>
        /// The device interface's path, e.g. \\?\USB#VID_2109&amp;PID_7638#6&amp;1a2b3c4d&amp;0&amp;1#{guid}.
        /// </summary>
        public string Name { get; }
    }

    public class UsbMonitorManager
    {
        private static readonly List<UsbMonitorManager> Started = new List<UsbMonitorManager>();

        /// <param name="start">Whether to watch from now on, until the window closes.</param>
        public UsbMonitorManager(Window window, bool start)
        {
            if (start)
            {
                Started.Add(this);
                window.Closed += (sender, e) => Started.Remove(this);
            }
        }

        public event EventHandler<UsbEventDeviceInterfaceArgs> UsbDeviceInterface;

        /// <summary>
        /// Raises the device-interface event on every started monitor, as Windows would on a plug.
        /// </summary>
        public static void RaiseUsbDeviceInterface(UsbDeviceChangeEvent action, string name)
        {
            foreach (var monitor in Started.ToArray())
            {
                monitor.UsbDeviceInterface?.Invoke(monitor, new UsbEventDeviceInterfaceArgs(action, name));
            }
        }
    }
}

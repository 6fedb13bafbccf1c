// Stand-in for UsbMonitor's UsbMonitorManager and its device-interface event. Nothing watches the
// machine's USB ports (no fingerprint reader is plugged in here), so the event is never raised.
using System;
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
        public UsbDeviceChangeEvent Action { get; }

        /// <summary>
        /// The device interface's path, e.g. \\?\USB#VID_2109&amp;PID_7638#6&amp;1a2b3c4d&amp;0&amp;1#{guid}.
        /// </summary>
        public string Name { get; }
    }

    public class UsbMonitorManager
    {
        public UsbMonitorManager(Window window, bool start)
        {
        }

#pragma warning disable CS0067 // raised by no one: nothing is plugged in on these machines
        public event EventHandler<UsbEventDeviceInterfaceArgs> UsbDeviceInterface;
#pragma warning restore CS0067
    }
}

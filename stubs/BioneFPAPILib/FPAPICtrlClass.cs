// Stand-in for the fingerprint reader's COM control BioneFPAPILib.FPAPICtrlClass. There is no
// reader on these machines: the readers plugged in are those a test adds with PlugIn, none at first.
using System.Collections.Generic;
using System.Linq;

namespace BioneFPAPILib
{
    public class FPAPICtrlClass
    {
        // The vendor's return codes (FPAPI in Client.Modules.Components).
        private const short F_OK = 0;
        private const short DEVICE_CHECK_NOEXIST = -2003;
        private const short DEVICE_OPEN_FAILURE = -2004;
        private const short DEVICE_CLOSE_FAILURE = -2005;
        private const short FP_DEVICE_NOSELECT = -1005;

        private static readonly List<(string Name, int Vid, int Pid)> Plugged = new List<(string, int, int)>();

        /// <summary>
        /// Index of the selected reader in the plugged list, -1 while none is selected.
        /// </summary>
        private int selected = -1;
        private bool initialized;
        private bool opened;

        /// <summary>
        /// Plugs a reader in, as a test's own step; USB vendor and product ids as numbers.
        /// </summary>
        public static void PlugIn(string name, int vid, int pid)
        {
            Plugged.Add((name, vid, pid));
        }

        public static void Unplug(string name)
        {
            Plugged.RemoveAll(device => device.Name == name);
        }

        /// <summary>
        /// Selects the first reader plugged in.
        /// </summary>
        public short AutoSelectDevice()
        {
            selected = Plugged.Count > 0 ? 0 : -1;
            return selected == 0 ? F_OK : DEVICE_CHECK_NOEXIST;
        }

        public short InitDevice()
        {
            initialized = selected >= 0;
            return initialized ? F_OK : FP_DEVICE_NOSELECT;
        }

        public short OpenDevice()
        {
            opened = initialized && selected < Plugged.Count;
            return opened ? F_OK : DEVICE_OPEN_FAILURE;
        }

        public short CloseDevice()
        {
            if (!opened)
            {
                return DEVICE_CLOSE_FAILURE;
            }
            opened = false;
            return F_OK;
        }

        public int GetDeviceCode()
        {
            return selected;
        }

        /// <summary>
        /// The name of the plugged reader with that code, empty if there is none.
        /// </summary>
        public string GetDeviceName(int code)
        {
            return code >= 0 && code < Plugged.Count ? Plugged[code].Name : "";
        }

        /// <summary>
        /// The names of all plugged readers, separated by ';'; empty when none is plugged in.
        /// </summary>
        public string GetDeviceList()
        {
            return string.Join(";", Plugged.Select(device => device.Name));
        }

        public int GetDeviceVid()
        {
            return selected >= 0 && selected < Plugged.Count ? Plugged[selected].Vid : 0;
        }

        public int GetDevicePid()
        {
            return selected >= 0 && selected < Plugged.Count ? Plugged[selected].Pid : 0;
        }
    }
}

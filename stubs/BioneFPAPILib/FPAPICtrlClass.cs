// Stand-in for the fingerprint reader's COM control BioneFPAPILib.FPAPICtrlClass. There is no
// reader on these machines: every call answers as the vendor's control does with none plugged in.
namespace BioneFPAPILib
{
    public class FPAPICtrlClass
    {
        // The vendor's return codes (FPAPI in Client.Modules.Components).
        private const short DEVICE_CHECK_NOEXIST = -2003;
        private const short DEVICE_OPEN_FAILURE = -2004;
        private const short DEVICE_CLOSE_FAILURE = -2005;
        private const short FP_DEVICE_NOSELECT = -1005;

        public short AutoSelectDevice()
        {
            return DEVICE_CHECK_NOEXIST;
        }

        public short InitDevice()
        {
            return FP_DEVICE_NOSELECT;
        }

        public short OpenDevice()
        {
            return DEVICE_OPEN_FAILURE;
        }

        public short CloseDevice()
        {
            return DEVICE_CLOSE_FAILURE;
        }

        /// <summary>
        /// The selected reader's code: -1, none is selected.
        /// </summary>
        public int GetDeviceCode()
        {
            return -1;
        }

        public string GetDeviceName(int code)
        {
            return "";
        }

        public string GetDeviceList()
        {
            return "";
        }

        public int GetDeviceVid()
        {
            return 0;
        }

        public int GetDevicePid()
        {
            return 0;
        }
    }
}

/*
 * Declares P/Invoke entry points into the native npTLFPAPICtrl.dll with ANSI string marshaling.
 * Setup calls pass a window handle, a control type, an agent string and a selected position, and
 * ShowPopupWindowEx opens the native window. The data getters come in pairs: a length query
 * (GetFingerPrintDataLengthEx, GetVerDatalenEx, GetIdeDatalenEx) and a copy call that fills a byte
 * array the caller allocates.
 */
using System;
using System.Runtime.InteropServices;

namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// For each pair, read the length first, size the array from it, and pass that same length as
    /// iDatalen to the matching copy call. SetAgentInfoEx and SelectFingerToRegEx return Int16,
    /// while the others return int.
    /// </summary>
    public class DLD_npTLFPAPICtrl
    {

        /// <summary>
        /// SetWindowHwndEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern void SetWindowHwndEx(IntPtr hShowWnd);

        /// <summary>
        /// SetCtrlTypeEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int SetCtrlTypeEx(int iCtrlType);

        /// <summary>
        /// SetAgentInfoEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 SetAgentInfoEx(string strInitData);

        /// <summary>
        /// SelectFingerToRegEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 SelectFingerToRegEx(string strFingPos);

        /// <summary>
        /// ShowPopupWindowEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int ShowPopupWindowEx();

        /// <summary>
        /// GetFingerPrintDataLengthEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int GetFingerPrintDataLengthEx();

        /// <summary>
        /// GetVerDatalenEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int GetVerDatalenEx();

        /// <summary>
        /// GetIdeDatalenEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int GetIdeDatalenEx();

        /// <summary>
        /// GetFingerPrintDataEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int GetFingerPrintDataEx(byte[] pbFpData, int iDatalen);

        /// <summary>
        /// GetVerDataEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int GetVerDataEx(byte[] pbFpData, int iDatalen);

        /// <summary>
        /// GetIdeDataEx
        /// </summary>
        [DllImport("npTLFPAPICtrl.dll", CharSet = CharSet.Ansi)]
        public static extern int GetIdeDataEx(byte[] pbFpData, int iDatalen);

    }
}

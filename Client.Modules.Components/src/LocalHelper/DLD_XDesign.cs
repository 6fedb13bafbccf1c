/*
 * Declares P/Invoke entry points into the native XDesignEx.dll, with every string argument
 * marshaled as ANSI. A handle made by wsCreateStructSoap is the first argument of the request
 * calls and is released with wsDestoryStructSoap; MelneRixWSClientThread holds one such handle for
 * its lifetime. The request calls return a raw IntPtr and write a status code into the ref int
 * iRsp, so callers convert the pointer themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace Client.Modules.Components.LocalHelper
{
    public class DLD_XDesign
    {
        /// <summary>
        /// Returns a new native handle, which is later released through wsDestoryStructSoap.
        /// </summary>
        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsCreateStructSoap();

        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern void wsDestoryStructSoap(IntPtr test_soap);

        /// <summary>
        /// SetServerInfo
        /// </summary>
        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern int wsSetServerInfo(IntPtr test_soap, string strSoapPoint, string strExtInfo);


        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsGetAgentInfo(IntPtr test_soap, string strAppId, string strAuthenID, string strAuthenPwd, string strExtInfo, ref int iRsp);


        /// <summary>
        /// Unlike the other calls this one takes no handle; it writes into the caller-supplied
        /// pbData array, so the array is allocated before the call.
        /// </summary>
        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern int wsGetRetData(string strRetmsg, string strLabel, byte[] pbData);
        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsFPEnroll(IntPtr test_soap, string strAppID, string strAuthenID, string strAuthenPwd, string strFingerData, string strExtInfo, ref int iRsp);

        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsFPGetFingers(IntPtr test_soap, string strAppID, string strAuthenID, string strAuthenPwd, string strUserID, string strExtInfo, ref int iRsp);

        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsDelUser(IntPtr test_soap, string strAppId, string strAuthenID, string strAuthenPwd, string strUserID, string strExtInfo, ref int iRsp);

        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsFPVerify(IntPtr test_soap, string strAppId, string strAuthenID, string strAuthenPwd, string strFingerData, string strExtInfo, ref int iRsp);

        [DllImport("XDesignEx.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr wsFPIdentify(IntPtr test_soap, string strAppId, string strAuthenID, string strAuthenPwd, string strFingerData, string strExtInfo, ref int iRsp);
    }
}

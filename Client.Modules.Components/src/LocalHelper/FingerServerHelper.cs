/*
 * Runs the fingerprint verification exchange with the remote authentication web service through
 * the native DLD_XDesign and DLD_npTLFPAPICtrl calls. A verification runs in four steps:
 * wsGetAgentInfo fetches agent data, wsGetRetData pulls the "SvrInf" value out of it, and
 * GetDataFromVerify shows the popup fingerprint control and reads the 1:1 comparison message.
 * Finally wsFPVerify sends that message to the server. The steps depend on state set up earlier:
 * FingerConfig (loaded by FingerHelper.Init), FingerUserName (set through SetFingerUserName) and
 * the SOAP handle in m_wsThread. Results come back through the Successed, Failed and Exception
 * callbacks, not through return values, and the first failing step stops the sequence.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Client.Common;
using Lib.Log;
using System.Runtime.InteropServices;
using Client.Common.ViewModel;
using System.Timers;
using NetRpc.Contract;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using System.Windows.Forms;
using System.Windows;
using Core.Model;
using Core.ClientService.Model;

namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// 指纹服务工具
    /// </summary>
    public class FingerServerHelper
    {
        #region 属性

        /// <summary>
        /// 指纹的服务器配置，如果为空，需要初始化这个值
        /// </summary>
        public  Core.ClientService.DataContract.FingerConfig FingerConfig { get; set; }
        /// <summary>
        /// 当前用户
        /// </summary>
        string FingerUserName { set; get; }  
        #endregion

        #region 函数

        /// <summary>
        /// 1.设置当前用户
        /// </summary>
        /// <param name="userName">业务系统用户登录名</param>
        public void SetFingerUserName(string userName)
        {
            // The name goes into the "UsrNam: " text sent with wsGetAgentInfo, so it must be set
            // before a verification.
            FingerUserName = userName;
        }

        /// <summary>
        /// 2.初始化Web Service
        /// </summary>
        /// <param name="ServerUser">服务器Web Service 配置</param>
        /// <returns>返回true表示成功</returns>
        public bool InitWebService(Core.ClientService.DataContract.FingerConfig ServerUser)
        {
            string strUri = ServerUser.Url;
            // Only the config's Url is used, with an empty second argument, and a return code of 0
            // counts as success.
            int liRet = DLD_XDesign.wsSetServerInfo(m_wsThread.m_soap,strUri,"");
            return liRet == 0;
        }


        /// <summary>
        /// Does the same work as GetAgentInfoSync but on a thread-pool thread, so the returned task
        /// completes when the last callback has run.
        /// </summary>
        public async Task GetAgentInfoAsync(Action Successed,Action<FingerStatus> Failed, Action<Exception> Exception)
        {
            await Task.Run(() =>
            {
                try
                {
                    // If FingerConfig is still null, the property reads below throw; the outer
                    // catch then passes the exception to the Exception callback.
                    var ServerUser = FingerConfig;
                    var fingerMain = new
                    {
                        appSoap = m_wsThread.m_soap,
                        AppId =  ServerUser.AppId,
                        AuthenId = ServerUser.AuthenId,
                        AuthenPwd = ServerUser.AuthenPwd,
                        lstrUsrMsg = "UsrNam: " + FingerUserName
                    };
                    int liRet= 0;
                    // The 4096-byte buffer receives the "SvrInf" value and starts out all zeros.
                    byte[] buf = new byte[4096];
                    Log.Info("1，wsGetAgentInfo Start -> 调用wsGetAgentInfo，获取服务器信息初始化客户端：" + new { fingerMain.appSoap, fingerMain.AppId, fingerMain.AuthenId, fingerMain.lstrUsrMsg }.ToString());
                    IntPtr ret = IntPtr.Zero;
                    try
                    {
                        // A failure inside the native call is handled separately here: it goes to
                        // the Exception callback and the task ends without calling Failed.
                        ret = DLD_XDesign.wsGetAgentInfo(fingerMain.appSoap, fingerMain.AppId, fingerMain.AuthenId, fingerMain.AuthenPwd,
                         fingerMain.lstrUsrMsg, ref liRet);
                    }
                    catch (Exception ex)
                    {
                        Exception?.Invoke(ex);
                        return;
                    }
                    // Marshal.PtrToStringAnsi returns null for a zero pointer, so AgentInfo can be
                    // null; liRet, not the pointer, decides success.
                    string AgentInfo = Marshal.PtrToStringAnsi(ret);
                    var resultRet = new { LiRet = liRet, AgentInfo = AgentInfo };
                    // A non-zero code from wsGetAgentInfo ends the exchange with
                    // GetAgentInfoFailed.
                    if (liRet != 0)
                    {
                        Log.Info("1，wsGetAgentInfo End -> Failed ->" + resultRet.ToString());                       
                        Failed?.Invoke(FingerStatus.GetAgentInfoFailed);
                    }
                    else
                    {
                        Log.Info("1，wsGetAgentInfo End -> OK ->" + resultRet.ToString());
                        Log.Info("2，wsGetRetData Start ->从服务器返回的信息中取标签“SvrInf”的值 :" + AgentInfo);
                        DLD_XDesign.wsGetRetData(AgentInfo, "SvrInf", buf);
                        // The native call writes a NUL-terminated string into the buffer. Trimming
                        // removes the unused zero bytes, so a buffer left untouched decodes to an
                        // empty string and leads to GetRetDataFailed.
                        string strTestAgentInfo = System.Text.Encoding.Default.GetString(buf).TrimEnd('\0');
                        if (string.IsNullOrEmpty(strTestAgentInfo))
                        {
                            Log.Info("2，wsGetRetData End -> Failed ->" + strTestAgentInfo);
                            Failed?.Invoke(FingerStatus.GetRetDataFailed);
                        }
                        else
                        {
                            Log.Info("2，wsGetRetData End -> OK ->" + strTestAgentInfo);

                            Log.Info("3，GetDataFromVerify Start ->将从webservice获取到得用户信息传入指纹控件中,获取1:1比对报文 :" + strTestAgentInfo);
                            // GetDataFromVerify reports its own failure statuses through Failed as
                            // well. For example, if SetCtrlTypeEx fails, Failed receives
                            // SetCtrlTypeExFailed and then GetDataFromVerifyFailed from the check
                            // below.
                            string FingerVerify = GetDataFromVerify(strTestAgentInfo,Failed,Exception);
                            if (string.IsNullOrEmpty(FingerVerify))
                            {
                                Log.Info("3，GetDataFromVerify End -> Failed ->" + FingerVerify);
                                Failed?.Invoke(FingerStatus.GetDataFromVerifyFailed);
                            }
                            else
                            {
                                Log.Info("3，GetDataFromVerify End -> OK ->" + FingerVerify);
                                // initAgentRet is always 0 here, because this branch runs only
                                // after wsGetAgentInfo returned 0. The log line below prints a
                                // subset of these values that leaves out AuthenPwd.
                                var doresult = new { test_soap = m_wsThread.m_soap, strAppId = fingerMain.AppId, strAuthenID = fingerMain.AuthenId, strAuthenPwd = fingerMain.AuthenPwd, strFingerData = FingerVerify, strExtInfo = string.Empty, initAgentRet = liRet };

                                Log.Info("4，wsFPVerify Start-> 发送1:1报文: " + new { doresult.test_soap, doresult.strAppId, doresult.strAuthenID, doresult.strFingerData, doresult.strExtInfo, doresult.initAgentRet }.ToString());
                                //用于发json数据 extinfo 为空
                                ret = DLD_XDesign.wsFPVerify(doresult.test_soap, doresult.strAppId, doresult.strAuthenID, doresult.strAuthenPwd,
                                doresult.strFingerData,doresult.strExtInfo, ref liRet);
                                // wsFPVerify reuses liRet for its own result code, which the
                                // following check reads.
                                string FPVerifyRet = Marshal.PtrToStringAnsi(ret);
                                var resultRetAF = new { LiRet = liRet, AgentInfo = FPVerifyRet };
                                // Successed is called only when all four steps passed; any other
                                // code maps to FPVerifyFailed.
                                if (liRet == 0)
                                {
                                    Log.Info("4，wsFPVerify End -> OK ->" + resultRetAF.ToString());
                                    Successed?.Invoke();
                                }
                                else
                                {
                                    Log.Info("4，wsFPVerify End -> Failed ->" + resultRetAF.ToString());
                                    Failed?.Invoke(FingerStatus.FPVerifyFailed);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception, including one from a callback, goes to the Exception
                    // callback instead of faulting the task.
                    Exception?.Invoke(ex);
                }
            });
        }

        /// <summary>
        /// Runs the same four-step exchange on the caller's thread. Each failure calls Failed with
        /// the status of the step that failed and returns at once.
        /// </summary>
        public void GetAgentInfoSync(Action Successed, Action<FingerStatus> Failed, Action<Exception> Exception)
        {
            try
            {
                var ServerUser = FingerConfig;
                var fingerMain = new
                {
                    appSoap = m_wsThread.m_soap,
                    AppId = ServerUser.AppId,
                    AuthenId = ServerUser.AuthenId,
                    AuthenPwd = ServerUser.AuthenPwd,
                    lstrUsrMsg = "UsrNam: " + FingerUserName
                };                
                int liRet = 0;
               
                byte[] buf = new byte[4096];
                Log.Info("1，wsGetAgentInfo Start -> 调用wsGetAgentInfo，获取服务器信息初始化客户端：" + new { fingerMain.appSoap, fingerMain.AppId, fingerMain.AuthenId, fingerMain.lstrUsrMsg }.ToString());
                // Unlike the async version, an exception here goes to the outer catch, which
                // passes it to the Exception callback.
                IntPtr ret = DLD_XDesign.wsGetAgentInfo(fingerMain.appSoap, fingerMain.AppId, fingerMain.AuthenId, fingerMain.AuthenPwd,
                    fingerMain.lstrUsrMsg, ref liRet);
                string AgentInfo = Marshal.PtrToStringAnsi(ret);
                var resultRet = new { LiRet = liRet, AgentInfo = AgentInfo };
                if (liRet != 0)
                {
                    Log.Info("1，wsGetAgentInfo End -> Failed ->" + resultRet.ToString());
                    // Every callback is optional; a null Failed just ends the method quietly.
                    if (Failed != null)
                    {                        
                        Failed.Invoke(FingerStatus.GetAgentInfoFailed);
                    }
                    return;
                }
                else
                {
                    Log.Info("1，wsGetAgentInfo End -> OK ->" + resultRet.ToString());

                    Log.Info("2，wsGetRetData Start ->从服务器返回的信息中取标签“SvrInf”的值 :" + AgentInfo);
                    // Extracts the "SvrInf" field from the agent data into buf; the decode below
                    // turns it into text.
                    DLD_XDesign.wsGetRetData(AgentInfo, "SvrInf", buf);

                    string strTestAgentInfo = System.Text.Encoding.Default.GetString(buf).TrimEnd('\0');
                    if (string.IsNullOrEmpty(strTestAgentInfo))
                    {
                        Log.Info("2，wsGetRetData End -> Failed ->" + strTestAgentInfo);
                        if (Failed != null)
                        {
                            Failed.Invoke(FingerStatus.GetRetDataFailed);
                        }
                        return;
                    }
                    else
                    {
                        Log.Info("2，wsGetRetData End -> OK ->" + strTestAgentInfo);

                        Log.Info("3，GetDataFromVerify Start ->将从webservice获取到得用户信息传入指纹控件中,获取1:1比对报文 :" + strTestAgentInfo);
                        // A failing step inside GetDataFromVerify may already have called Failed,
                        // so Failed can be called twice for one attempt.
                        string FingerVerify = GetDataFromVerify(strTestAgentInfo ,Failed,Exception);
                        if (string.IsNullOrEmpty(FingerVerify))
                        {
                            Log.Info("3，GetDataFromVerify End -> Failed ->" + FingerVerify);
                            if (Failed != null)
                            {                                
                                Failed.Invoke(FingerStatus.GetDataFromVerifyFailed);
                            }
                            return;
                        }
                        else
                        {
                            Log.Info("3，GetDataFromVerify End -> OK ->" + FingerVerify);
                            var doresult = new { test_soap = m_wsThread.m_soap, strAppId = fingerMain.AppId, strAuthenID = fingerMain.AuthenId, strAuthenPwd = fingerMain.AuthenPwd, strFingerData = FingerVerify, strExtInfo = string.Empty, initAgentRet = liRet };

                            Log.Info("4，wsFPVerify Start-> 发送1:1报文: " + new { doresult.test_soap, doresult.strAppId, doresult.strAuthenID, doresult.strFingerData, doresult.strExtInfo, doresult.initAgentRet }.ToString());

                            //用于发json数据 extinfo 为空
                            ret = DLD_XDesign.wsFPVerify(doresult.test_soap, doresult.strAppId, doresult.strAuthenID, doresult.strAuthenPwd,
                                doresult.strFingerData, doresult.strExtInfo, ref liRet);
                            // The reply text is only logged; the liRet code alone decides between
                            // Successed and Failed.
                            string RetMessage = Marshal.PtrToStringAnsi(ret);
                            var resultRetAF = new { LiRet = liRet, AgentInfo = RetMessage };
                            if (liRet == 0)
                            {
                                Log.Info("4，wsFPVerify End -> OK ->" + resultRetAF.ToString());                                


                                if (Successed != null)
                                {                                    
                                    Successed.Invoke();                                    
                                }
                            }
                            else
                            {
                                Log.Info("4，wsFPVerify End -> Failed ->" + resultRetAF.ToString());
                                if (Failed != null)
                                {                                    
                                    Failed.Invoke(FingerStatus.FPVerifyFailed);
                                }
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A null Exception callback means caught exceptions are dropped without a report.
                if (Exception != null)
                {
                    Exception.Invoke(ex);
                }
            }
        }

        /// <summary>
        /// 3.获取指纹比对UI
        /// </summary>
        /// <returns></returns>
        public string GetDataFromVerify(string AgentInfo,Action<FingerStatus> Failed, Action<Exception> Exception)
        {
            // Returns the 1:1 comparison message text, or an empty string when any step fails.
            // Callers treat empty as failure.
            string ret = "";
            int liRet = 0;
            try
            {
                //3.1 设置显示控件的模式，必须调用。1-弹出式比对			
                Log.Info("3.1 SetCtrlTypeEx Start->1.设置显示控件的模式，必须调用。1-弹出式比对");
                // Mode 1 selects the popup control. A non-zero code stops the sequence before the
                // agent data is passed in.
                liRet = DLD_npTLFPAPICtrl.SetCtrlTypeEx(1);
                if (liRet != 0)
                {
                    Log.Info("3.1 SetCtrlTypeEx End -> Failed ->" + liRet.ToString());
                    if (Failed != null)
                    {                        
                        Failed.Invoke(FingerStatus.SetCtrlTypeExFailed);
                    }
                    return ret;
                }
                Log.Info("3.1 SetCtrlTypeEx End -> OK ->" + liRet.ToString());

                //3.2 初始化指纹控件，必须调用
                Log.Info("3.2 SetAgentInfoEx Start->2.初始化指纹控件，必须调用：" + AgentInfo);
                // Passes the server's "SvrInf" text to the fingerprint control, which needs it
                // before the popup can be shown.
                liRet = DLD_npTLFPAPICtrl.SetAgentInfoEx(AgentInfo);
                if (liRet != 0)
                {
                    Log.Info("3.2 SetAgentInfoEx End-> Failed ->" + liRet.ToString());
                    if (Failed != null)
                    {                        
                        Failed.Invoke(FingerStatus.SetAgentInfoExFailed);
                    }
                    return ret;
                }
                Log.Info("3.2 SetAgentInfoEx End-> OK ->" + liRet.ToString());
                //3.3 弹出指纹控件
                Extessions.RunWithUIDispatcher(this, () => 
                {
                    // Runs on the UI dispatcher, because the popup window has to be opened from
                    // the main thread. The status changes to ValidateFingerStart just before it
                    // opens.
                    Log.Info("3.3 ShowPopupWindowEx Start ->3.弹出指纹控件 需要主线程弹出：No para");
                    FingerHelper.Figure.ChangeStatus(FingerStatus.ValidateFingerStart);
                    // The lambda writes the captured liRet, and the check below reads that value.
                    liRet = DLD_npTLFPAPICtrl.ShowPopupWindowEx();
                });
                if (liRet != 0)
                {
                    Log.Info("3.3 ShowPopupWindowEx End -> Failed ->" + liRet.ToString());
                    if (Failed != null)
                    {                        
                        Failed.Invoke(FingerStatus.ShowPopupWindowExFailed);
                    }
                    return ret;
                }
                else
                {
                    Log.Info("3.3 ShowPopupWindowEx End-> OK ->" + liRet.ToString());
                }

                //3.4 获取用户1:1报文信息的长度
                Log.Info("3.4 GetVerDatalenEx Start ->4.获取用户1:1报文的长度 ：No para");
                // A length of zero or less is only logged. No Failed callback is called from here,
                // the method returns the empty string, and the caller reports
                // GetDataFromVerifyFailed.
                var liRetLength = DLD_npTLFPAPICtrl.GetVerDatalenEx();                
                if (liRetLength <= 0)
                {
                    Log.Info("3.4 GetVerDatalenEx End ->Failed ->" + liRetLength.ToString());
                }
                else
                {
                    Log.Info("3.4 GetVerDatalenEx End -> OK ->" + liRetLength.ToString());

                    //3.5 获取用户1:1报文,要分配足够的空间
                    var Base64Ret = new byte[liRetLength + 1];
                    // The buffer gets one byte more than the reported length, so it ends in a zero
                    // byte. For example, a length of 512 gives 513 bytes.
                    Array.Clear(Base64Ret, 0, Base64Ret.Length);
                    Log.Info("3.5 GetVerDataEx Start -> 5.获取用户1:1报文: liRetLength->" + liRetLength.ToString());
                    // The native call is given the reported length, not the buffer size, so the
                    // spare last byte stays zero.
                    liRet = DLD_npTLFPAPICtrl.GetVerDataEx(Base64Ret, liRetLength);
                    
                    if (liRet != 0)
                    {
                        Log.Info("3.5 GetVerDataEx End-> Failed ->" + liRet.ToString());
                        if (Failed != null)
                        {                            
                            Failed.Invoke(FingerStatus.GetVerDataExFailed);
                        }
                    }
                    else
                    {
                        // Decoding with the system default code page and trimming the trailing
                        // zero bytes yields the message text that is later sent to wsFPVerify.
                        ret = System.Text.Encoding.Default.GetString(Base64Ret).TrimEnd('\0');
                        Log.Info("3.5 GetVerDataEx End-> OK ->" + ret);
                        // Tells the UI through the shared FingerHelper that the comparison data
                        // was read.
                        FingerHelper.Figure.ChangeStatus(FingerStatus.GetRetDataSuccessed);
                    }
                }
            }
            catch (Exception ex)
            {
                Exception.Invoke(ex);
            }
            Log.Info($"GetDataFromVerify -> ret ：{ret}");
            // On every path the value returned is either the decoded message or the empty string
            // it started as.
            return ret;
        }

        #endregion

        #region 懒加载
        /// <summary>
        /// 指纹加载器
        /// </summary>
        static FingerServerHelper _FingerServer = new FingerServerHelper();        
        /// <summary>
        /// A single shared instance; FingerHelper.Init stores the loaded config and the web-service
        /// result on it.
        /// </summary>
        public static FingerServerHelper FingerServer { get => _FingerServer; set => _FingerServer = value; }
        public bool m_bConnectWeb;
        /// <summary>
        /// Its m_soap handle is passed to every web-service call, so all the calls use the same
        /// connection state.
        /// </summary>
        public MelneRixWSClientThread m_wsThread = new MelneRixWSClientThread();
        #endregion

        const string TestAgentInfo = "54696D53746D3A20313534313338343231350D0A506B744E616D3A2061726174656B0D0A506B7 " +
    "45665723A20352E302E302E300D0A4670416C67436F643A20300D0A4670456E635479703A20313 " +
    "20D0A49646E526C74436F643A203230310D0A496D674F547970653A204173796E630D0A5361766 " +
    "5547970653A204E4F0D0A496D67506174683A20433A45585046500D0A496D67547970653A2042 " +
    "4D500D0A5265674665614E756D3A2031340D0A52656746656153636F3A203135300D0A5672694 " +
    "665614E756D3A2031340D0A546F6B656E3A2066666666666666666666666666666666666666666 " +
    "66666666666666666666666";
        /// <summary>
        /// Set only by FingerHelper.Init: null means InitWebService has not run yet, and otherwise
        /// it holds that call's result.
        /// </summary>
        internal bool? IsConnectAuthServer { get ; set ; }
    }
}

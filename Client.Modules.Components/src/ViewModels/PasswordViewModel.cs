/*
 * Drives a password-change dialog, both for a voluntary change and for a reset. OKCommand checks
 * the three fields and sends ChangePasswordAsync with only masked values logged. It maps the
 * wrong-password and rule faults to messages, then records the change locally and either shows
 * success or closes in reset mode. IsModifying disables OK while the request runs. LoadedAction
 * clears the fields on each load and, in reset mode, pre-fills the old password from the cached
 * user. CheckCapsLockCommand mirrors the Caps Lock state for the view.
 */
using Client.Common;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using Client.Common.Base;
using System.Windows.Input;
using Client.Service.WcfService;
using static NetRpc.Contract.ServiceContract;
using NetRpc.Contract;
using Core.Model;




namespace Client.Modules.Components.ViewModels
{
    public class PasswordViewModel : ViewModelBase, IInteractionRequestAware
    {

        #region 属性
        /// <summary>
        /// The Notification setter uses a direct cast, so an INotification that is not an
        /// ICallBackNotification throws InvalidCastException.
        /// </summary>
        private ICallBackNotification _notification;

        /// <summary>
        /// 确定命令
        /// </summary>
        public RelayCommand OKCommand { get; private set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public RelayCommand CancelCommand { get; private set; }

        private bool _OpenCapsLock;

        private bool _IsModifying;
        /// <summary>
        /// In reset mode the old password is pre-filled on load, and a successful change closes the
        /// dialog instead of showing a message.
        /// </summary>
        private bool _IsReset;

        public RelayCommand CheckCapsLockCommand { get; set; }
        #region IInteractionRequestAware
        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get => _notification;
            set
            {
                _notification = (ICallBackNotification)value;
                RaisePropertyChanged(nameof(Notification));
            }
        }

        #endregion
        /// <summary>
        /// The empty defaults keep the TrimEnd calls in OKCommand from meeting null before any
        /// input arrives.
        /// </summary>
        private string _oldPass = "";
        /// <summary>
        /// 旧密码
        /// </summary>
        public string OldPass
        {
            get
            {
                return _oldPass;
            }
            set
            {
                _oldPass = value;
                RaisePropertyChanged("OldPass");
            }
        }
        private string _newPass = "";
        /// <summary>
        /// 密码口令
        /// </summary>
        public string NewPass
        {
            get
            {
                return _newPass;
            }
            set
            {
                _newPass = value;
                RaisePropertyChanged("NewPass");
            }
        }


        private string _ensureNewPass = "";

        /// <summary>
        /// 确认新密码
        /// </summary>
        public string EnsureNewPass
        {
            get { return _ensureNewPass; }
            set
            {
                _ensureNewPass = value;
                RaisePropertyChanged("EnsureNewPass");
            }
        }

        public bool OpenCapsLock
        {
            get { return _OpenCapsLock; }
            set
            {
                _OpenCapsLock = value;
                RaisePropertyChanged("OpenCapsLock");
            }
        }

        /// <summary>
        /// 是否正在修改
        /// </summary>
        public bool IsModifying
        {
            get { return _IsModifying; }
            set
            {
                _IsModifying = value;
                RaisePropertyChanged("IsModifying");
            }
        }

        public bool IsReset
        {
            get { return _IsReset; }
            set
            {
                _IsReset = value;
                RaisePropertyChanged("IsReset");
            }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PasswordViewModel()
        {
            InitCommand();
        }
        #endregion

        #region 本地
        private void InitCommand()
        {
            CheckCapsLockCommand = new RelayCommand(() =>
            {
                // This reads the current toggle state of Caps Lock, not whether the key is held
                // down.
                OpenCapsLock = Keyboard.IsKeyToggled(Key.Capital);

            });

            OKCommand = new RelayCommand(async () =>
                {
                    // Only trailing spaces are trimmed, so "   " counts as empty but " a" does
                    // not. An empty confirmation is not checked here; the mismatch test below
                    // catches it.
                    if (string.IsNullOrEmpty(OldPass.TrimEnd(' ')) || string.IsNullOrEmpty(NewPass.TrimEnd(' ')))
                    {
                        RequestViewHelper.Info(LangHelper.Language.StringMsg_InputPasswordForModify);
                        return;
                    }
                    // The comparison is ordinal and case-sensitive, so "Abc" and "abc" count as
                    // different passwords.
                    if (NewPass == OldPass)
                    {
                        RequestViewHelper.Info(LangHelper.Language.StringCode_OldAndNewPasswordIsSame);
                        return;
                    }
                    if (NewPass != EnsureNewPass)
                    {
                        RequestViewHelper.Info(LangHelper.Language.StringCode_OldAndNewPasswordNotSame);
                        return;
                    }

                    //修改密码
                    var masked = new { OldPass = new string('*', OldPass.Length), NewPass = new string('*', NewPass.Length) };
                    // Only the lengths reach the log; for example, "abc123" is logged as "******".
                    LogRequest(nameof(ClientManager.Proxy.ChangePasswordAsync), masked.ToString());
                    // While this is true, the CanExecute predicate returns false, which keeps a
                    // second request from starting.
                    IsModifying = true;

                    var isok = true;
                    // Errors come back through this callback. It marks failure, clears
                    // IsModifying, logs the error, and shows a message for a wrong password or a
                    // rule violation. Any other exception is rethrown from inside the callback.
                    await AsyncExtessions.ExecuteRequestAsync2(this, ClientManager.Proxy.ChangePasswordAsync(OldPass, NewPass), nameof(ClientManager.Proxy.ChangePasswordAsync), (Ex) =>
                    {
                        isok = false;
                        IsModifying = false;
                        Log.Error(nameof(ClientManager.Proxy.ChangePasswordAsync), Ex);
                        switch (Ex)
                        {
                            case FaultException<PasswordIsWrongException> E:
                                RequestViewHelper.Info(LangHelper.Language.StringError_PasswordIsWrongException);
                                break;
                            case FaultException<PasswordRuleException> E:

                                // For a rule fault, the user sees the length range and the allowed
                                // special characters instead of the server's text.
                                RequestViewHelper.Info(GetRuleTips());
                                break;
                            default:
                                throw Ex;
                        }
                    }, false, false);
                    // For the handled faults, the callback has already cleared IsModifying; it is
                    // cleared again here before leaving, and the local flag is not written.
                    if (!isok)
                    {
                        Log.Info($"{nameof(ClientManager.Proxy.ChangePasswordAsync)}-> Failed!");
                        IsModifying = false;
                        return;
                    }
                    IsModifying = false;

                    LogResult(nameof(ClientManager.Proxy.ChangePasswordAsync));

                    //保存到本地
                    LocalClientService.SetDicStrsTableData("IsModifyPassword", "true");

                    // After the local "IsModifyPassword" flag is saved, a normal change keeps the
                    // dialog open with a success message, while a reset closes it silently.
                    if (!IsReset)
                    {
                        RequestViewHelper.Info(LangHelper.Language.StringMsg_ModifyPasswordSuccessed);
                    }
                    else
                    {
                        IsClose = true;
                    }

                }, () =>
                {
                    return !IsModifying;
                });
            CancelCommand = new RelayCommand(() =>
            {
                IsValid = true;
            });
        }
        private static string GetRuleTips()
        {
            // The defaults are 6 to 16 characters with the first set of special characters. Only
            // an offline build of type Classified raises the minimum to 10 and uses the other set;
            // the maximum stays 16 in both cases.
            int min = 6;
            int max = 16;
            var special = @"~!@#$%^&*()_+=?<>";
            if (CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.Classified)
            {
                special = @",/-~@#$!%^&*():;""'}]{[";
                min = 10;
            }
            // The format arguments are the minimum, the maximum and the special characters on a
            // new line, e.g. 10, 16 and the Classified set.
            return string.Format(LangHelper.Language.StringCode_CheckPasswordRule, min, max, "\r\n" + special);
        }
        /// <summary>
        /// 加载显示数据
        /// </summary>
        public override void LoadedAction()
        {
            base.LoadedAction();

            // Clearing all three on each load keeps earlier input from showing when the dialog is
            // reused.
            NewPass= OldPass=EnsureNewPass = "";
            IsValid = true;


            if (IsReset)
            {
                // In reset mode the old password is taken from the cached user, so the user only
                // types the new one twice.
                OldPass = CacheService.Current.User.Password;
            }
        }
        #endregion
    }
}

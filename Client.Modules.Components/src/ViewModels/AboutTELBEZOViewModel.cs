/*
 * Backs an About view. The constructor creates two interaction requests and two commands: one
 * opens the Linsence view in a sizable window, the other raises a web-frame request whose Title is
 * a URL built from the cached custom domain and port. LoadedAction does the rest in one order. It
 * picks a custom logo, then awaits the remaining-words request. Only after that does it fill the
 * account fields and the About labels, from the language resources and CacheService.Current. Each
 * bound property raises PropertyChanged when set, so labels assigned after the await show up once
 * the request returns.
 */
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Service.StaticService;
using Client.Common;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Client.Modules.Components.Views;
using System.Media;


namespace Client.Modules.Components.ViewModels
{
    public class AboutTELBEZOViewModel : ViewModelBase
    {
        #region InteractionRequest
        /// <summary>
        /// 协议协作请求
        /// </summary>
        public InteractionRequest<ICallBackNotification> CallTELBEZOLinsenceRequest { get; set; }

        /// <summary>
        /// 网页框架请求
        /// </summary>
        public InteractionRequest<ICallBackNotification> CallTELBEZOWebFrameRequest { get; set; }
        #endregion

        /// <summary>
        /// 构造函数 设置参数
        /// </summary>
        public AboutTELBEZOViewModel()
        {
            // Both requests are created before any command can raise them; a view binding to them
            // would otherwise find null.
            this.CallTELBEZOLinsenceRequest = new InteractionRequest<ICallBackNotification>();
            this.CallTELBEZOWebFrameRequest = new InteractionRequest<ICallBackNotification>();
            // The same Linsence instance type is shown each time with a null DataContext and the
            // tip text as window title; both callbacks are empty, so closing the window triggers
            // nothing here.
            ShowLinsenceCommand = new RelayCommand(() =>
            {
                //调用许可协议视图
                RequestViewHelper.ShowView(new ShowViewModel()
                {
                    ViewType = ViewType.SizeableView,
                    DataContext = null,
                    WindowTitle = LangHelper.Language.StringMsg_Tip
                }, new Linsence(), (obj) => { }, (obj) => { });
            });

            ShowTELBEZO666WebCommand = new RelayCommand(() =>
            {
                var url=string.Format("http://" + Service.StaticService.CacheService.CustomDomain + ":" + Service.StaticService.CacheService.CustomPort + "/");

                // The URL travels in the notification's Title; the callback is empty, so nothing
                // happens when the interaction completes.
                CallTELBEZOWebFrameRequest.Raise(
                                 new CallBackNotification() { Title = url },
                                (r) =>
                                {

                                });
            });
        }

        public string LoginLogo
        {
            get
            {
                return _LoginLogo;
            }

            set
            {
                _LoginLogo = value;
                RaisePropertyChanged(nameof(LoginLogo));
            }
        }
        #region 命令绑定属性
        /// <summary>
        /// 查看许可协议命令
        /// </summary>
        public RelayCommand ShowLinsenceCommand { get; set; }

        /// <summary>
        /// 打开网站命令
        /// </summary>
        public RelayCommand ShowTELBEZO666WebCommand { get; set; }
        #endregion
        /// <summary>
        /// Backing field for LoginLogo; stays null unless a custom file name containing "LoginLogo"
        /// is found on load.
        /// </summary>
        string _LoginLogo;
        /// <summary>
        /// 加载事件
        /// </summary>
        public override async void LoadedAction()
        {
            // Base loading runs first, before any field here is filled.
            base.LoadedAction();
            if (CacheService.Current.IsCustom)
            {
                // Only used when the build is custom; the substring match is case-sensitive and
                // the first matching entry wins, so with several matches later ones are ignored.
                if (CacheService.Current.CustomFiles.Any(X => X.Contains("LoginLogo")))
                {
                    LoginLogo = CacheService.Current.CustomFiles.FirstOrDefault(X => X.Contains("LoginLogo"));
                }
            }
            //加载剩余字数信息
            this.LogRequest("GetRemainWordsAsync");

            // Everything below runs only after the remaining-words request resumes, so every label
            // assigned below stays unset until then.
            var remainwords = await GetLeftWordsCount();

            this.RemainWordsCount = remainwords.RemainWords+"";
            // A missing due date gives an empty string rather than a formatted date, so the view
            // shows nothing after the label.
            this.DueDate = !remainwords.DateDue.HasValue ? "" : remainwords.DateDue.Value.ToString("yyyy-MM-dd");

            this.LogRequest("GetRemainWordsAsync", "RemainWordsCount : "+RemainWordsCount + ",DueDate : " + DueDate);
            this.UserName = CacheService.Current.User.UserName.ToLower();
            this.DomainType = CacheService.Current.DomainType+"";
            // The English "My Account: " label needs both an exact "en-US" language and the
            // foreign version flag; any other combination uses the localized label plus ": ".
            if(CacheService.Current.SepicalLang== "en-US" && CacheService.Current.IsForeignVersion)
            {
                CurrentRemain = "My Account: ";
            }
            else
            {
                CurrentRemain = LangHelper.Language.StringLabel_CurrentRemain + ": ";
            }

            // Trimming '(' and then ')' only strips them from the ends: a resource like "(Due)"
            // becomes "Due)" after the first Trim, then "Due", giving "Due: ".
            this.Due = LangHelper.Language.StringLabel_Due.Trim(new char[] { '(' }).Trim(new char[] { ')' })+": ";
            this.AboutWeb = LangHelper.Language.StringLabel_AboutWeb;
            this.AboutCompany = LangHelper.Language.StringLabel_AboutCompany;
            this.AboutViewLicense = LangHelper.Language.StringLabel_AboutViewLicense;
            this.AboutBasic = LangHelper.Language.StringLabel_AboutBasic;
            this.AboutAllowContent = LangHelper.Language.StringLabel_AboutAllowContent; ;
            this.AboutCompanyWebSite = LangHelper.Language.StringLabel_AboutCompanyWebSite;
            Lib.Log.Log.Info("CacheService.Current.SepicalLang->" + CacheService.Current.SepicalLang.ToString());
            // This clearing must stay after the assignments above, or the localized website texts
            // would overwrite the empty values; it applies to any language other than exact
            // "zh-CN", or to the off version.
            if (CacheService.Current.SepicalLang != "zh-CN" || CacheService.Current.IsOffVersion)
            {
                this.AboutCompanyWebSite = string.Empty; 
                this.AboutWeb = string.Empty;

    }
            // Custom builds replace the localized company text set above; "LSPs" as the short name
            // selects the longer Chinese company suffix, any other short name the shorter one.
            if (CacheService.Current.IsCustom)
            {
                if (CacheService.Current.CustomNameShort =="LSPs")
                {
                    AboutCompany = "© 2017 - 2019 " + CacheService.Current.CustomName+"(北京)信息科技有限公司, 保留所有权利。";
                }
                else
                {
                    AboutCompany = "© 2017 - 2019 " + CacheService.Current.CustomName + "科技 保留所有权利。";
                }
            }
            this.AboutVersion = LangHelper.Language.StringLabel_AboutVersion;

            
        }

        /// <summary>
        /// 获取待转字数
        /// </summary>
        /// <returns></returns>
        private async Task<UserWord> GetLeftWordsCount()
        {
            // Passes the proxy task together with the request name to ExecuteRequestAsync and
            // returns its UserWord result to LoadedAction.
            return await this.ExecuteRequestAsync(ClientManager.Proxy.GetRemainWordsAsync(), "GetRemainWordsAsync");
        }

       

        /// <summary>
        /// 备注关于允许内容
        /// </summary>
        string StringLabel_AboutAllowContent;

        public string AboutAllowContent
        {
            get { return StringLabel_AboutAllowContent; }
            set
            {
                StringLabel_AboutAllowContent = value;
                RaisePropertyChanged(nameof(AboutAllowContent));
            }
        }
        /// <summary>
        /// 备注基本信息
        /// </summary>
        string StringLabel_Basic;
        public string AboutBasic
        {
            get { return StringLabel_Basic; }
            set
            {
                StringLabel_Basic = value;
                RaisePropertyChanged(nameof(AboutBasic));
            }
        }
        /// <summary>
        /// 剩余字数
        /// </summary>
        string StringLabel_CurrentRemain;
        /// <summary>
        /// Label before the remaining word count; its text depends on language and foreign-version
        /// flags.
        /// </summary>
        public string CurrentRemain
        {
            get { return StringLabel_CurrentRemain; }
            set
            {
                StringLabel_CurrentRemain = value;
                RaisePropertyChanged(nameof(CurrentRemain));
            }
        }
        /// <summary>
        /// 剩余到期时间
        /// </summary>
        string StringLabel_Due;
        /// <summary>
        /// Label before the due date, with outer parentheses stripped and ": " appended.
        /// </summary>
        public string Due
        {
            get { return StringLabel_Due; }
            set
            {
                StringLabel_Due = value;
                RaisePropertyChanged(nameof(Due));
            }
        }
        /// <summary>
        /// 客户支持网站
        /// </summary>
        string StringLabel_AboutWeb;
        /// <summary>
        /// Cleared to empty for non-"zh-CN" languages or the off version.
        /// </summary>
        public string AboutWeb
        {
            get { return StringLabel_AboutWeb; }
            set
            {
                StringLabel_AboutWeb = value;
                RaisePropertyChanged(nameof(AboutWeb));
            }
        }
        /// <summary>
        /// Client.Common.Main.客户支持网站（默认点击打开浏览器）
        /// </summary>
        string StringLabel_AboutCompanyWebSite;
        /// <summary>
        /// Cleared under the same condition as AboutWeb.
        /// </summary>
        public string AboutCompanyWebSite
        {
            get { return StringLabel_AboutCompanyWebSite; }
            set
            {
                StringLabel_AboutCompanyWebSite = value;
                RaisePropertyChanged(nameof(AboutCompanyWebSite));
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        string StringLabel_AboutCompany;

        public string AboutCompany
        {
            get { return StringLabel_AboutCompany; }
            set
            {
                StringLabel_AboutCompany = value;
                RaisePropertyChanged(nameof(AboutCompany));
            }
        }
        /// <summary>
        /// 版本
        /// </summary>
        string StringLabel_AboutVersion;

        public string AboutVersion
        {
            get { return StringLabel_AboutVersion; }
            set
            {
                StringLabel_AboutVersion = value;
                RaisePropertyChanged(nameof(AboutVersion));
            }
        }
        /// <summary>
        /// 查看许可协议
        /// </summary>
        string _AboutViewLicense;

        public string AboutViewLicense
        {
            get { return _AboutViewLicense; }
            set
            {
                _AboutViewLicense = value;
                RaisePropertyChanged(nameof(AboutViewLicense));
            }
        }
        /// <summary>
        /// 域类型
        /// </summary>
        string _domainType;
        /// <summary>
        /// Text form of the cached DomainType, produced by string concatenation.
        /// </summary>
        public string DomainType
        {
            get { return _domainType; }
            set
            {
                _domainType = value;
                RaisePropertyChanged(nameof(DomainType));
            }
        }
        string _userName;
        /// <summary>
        /// Cached user name, lowercased on load.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }

        /// <summary>
        /// RemainWordsCount
        /// </summary>
        string _remainWordsCount;

        /// <summary>
        /// Remaining word count from the service, turned into text by concatenation with an empty
        /// string.
        /// </summary>
        public string RemainWordsCount
        {
            get { return _remainWordsCount; }
            set
            {
                _remainWordsCount = value;
                RaisePropertyChanged(nameof(RemainWordsCount));
            }
        }
        /// <summary>
        /// DueDate
        /// </summary>
        string _dueDate;
        /// <summary>
        /// Due date as yyyy-MM-dd, or empty when the service gives none.
        /// </summary>
        public string DueDate
        {
            get { return _dueDate; }
            set
            {
                _dueDate = value;
                RaisePropertyChanged(nameof(DueDate));
            }
        }
    }
}

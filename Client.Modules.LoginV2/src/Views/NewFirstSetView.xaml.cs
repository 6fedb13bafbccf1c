/*
 * Runs a first-run setup window whose view model moves through an edition page, a security-level
 * page and a domain (memory) page. The constructor sets FirstSetType, whose setter raises the
 * matching page flag; Init then loads domains, the fixed edition list on Pro installs and the
 * security levels on the security page. NextCommand saves the picked edition and moves to the
 * memory page. EnsureCommand saves the checked level, adds a memory library for the chosen domain
 * when the memory page was reached, and sets IsClose.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Modules.Components.Models;
using Client.Modules.LoginV2.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Client.MapModels;
using Client.Controls.Base;
using Core.Model;
using Core.ClientService.Client;
using System.Collections.ObjectModel;
using Client.Common;
using StaticService = Client.Service.StaticService;
using SecretLevel = Client.Controls.Base.SecretLevel;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// NewFirstSetView.xaml 的交互逻辑
    /// </summary>
    public partial class NewFirstSetView : Window
    {
        public NewFirstSetView()
        {
            InitializeComponent();
            // The window is handed to CloseOnIsClose at construction; EnsureCommand ends the flow
            // by setting IsClose on the view model.
            Client.Controls.Controls.CloseWindowHelper.CloseOnIsClose(this);
        }
    }

    public class NewFirstSetViewModel : ViewModelBase
    {
        /// <summary>
        /// Page flags are written only by the FirstSetType setter, which sets them true and never
        /// back to false.
        /// </summary>
        private bool _IsToFirstMemory;
        public bool IsToFirstMemory { get { return _IsToFirstMemory; } set { _IsToFirstMemory = value; RaisePropertyChanged("IsToFirstMemory"); } }
        private bool _IsToFirstPro;
        public bool IsToFirstPro { get { return _IsToFirstPro; } set { _IsToFirstPro = value; RaisePropertyChanged("IsToFirstPro"); } }
        private bool _IsToFirstMISecret;
        public bool IsToFirstMISecret { get { return _IsToFirstMISecret; } set { _IsToFirstMISecret = value; RaisePropertyChanged("IsToFirstMISecret"); } }
        /// <summary>
        /// Only the constructor writes this, and only to false.
        /// </summary>
        private bool _ShowPrevious;
        public bool ShowPrevious { get { return _ShowPrevious; } set { _ShowPrevious = value; RaisePropertyChanged("ShowPrevious"); } }
        /// <summary>
        /// True on the edition and security pages until NextCommand switches to the memory page and
        /// clears it.
        /// </summary>
        private bool _ShowNext;
        public bool ShowNext { get { return _ShowNext; } set { _ShowNext = value; RaisePropertyChanged("ShowNext"); } }

        private FirstSetType _FirstSetType;
        public FirstSetType FirstSetType { get { return _FirstSetType; } set { _FirstSetType = value;
                // Earlier flags stay set, so after Next from FirstPro both IsToFirstPro and
                // IsToFirstMemory are true; the flag is raised before FirstSetType's own change
                // notification.
                switch (value)
                {
                    case FirstSetType.FirstMemory:
                        IsToFirstMemory = true;
                        break;
                    case FirstSetType.FirstPro:
                        IsToFirstPro = true; 
                        break;
                    case FirstSetType.FirstMISecret:
                        IsToFirstMISecret = true;
                        break;
                    // None raises no flag, so EnsureCommand skips the domain step and only saves a
                    // level before closing.
                    case FirstSetType.None:
                       
                        break;
                    default:
                        break;
                }
                RaisePropertyChanged("FirstSetType"); }
        }

        /// <summary>
        /// Holds the chosen domain; GetDomainData seeds it with a placeholder and
        /// SelectedMemoryChangedCommand replaces it.
        /// </summary>
        private MenuInfoVModel _domainCBModel;
        public MenuInfoVModel DomainCBModel { get { return _domainCBModel; } set { _domainCBModel = value; RaisePropertyChanged("DomainCBModel"); } }

        /// <summary>
        /// Top-level domains with their children as Items; stays null if loading returns nothing.
        /// </summary>
        private ObservableCollection<MenuInfoVModel> _domainModels;
        public ObservableCollection<MenuInfoVModel> DomainModels { get { return _domainModels; } set { _domainModels = value; RaisePropertyChanged("DomainModels"); } }

        private ProVersionModel _SelectProVersion;
        public ProVersionModel SelectProVersion { get { return _SelectProVersion; } set { _SelectProVersion = value; RaisePropertyChanged("SelectProVersion");  } }

        private ObservableCollection<ProVersionModel> _ProVersions;
        public ObservableCollection<ProVersionModel> ProVersions { get { return _ProVersions; } set { _ProVersions = value; RaisePropertyChanged("ProVersions"); } }

        /// <summary>
        /// Loaded only on the security page, hence the null-conditional read in EnsureCommand.
        /// </summary>
        private ObservableCollection<LangModel> _Secrets;
        public ObservableCollection<LangModel> Secrets { get { return _Secrets; } set { _Secrets = value; RaisePropertyChanged("Secrets"); } }

        public System.Windows.Input.ICommand TestCommand { get; set; }

        public System.Windows.Input.ICommand EnsureCommand { get; set; }

        public System.Windows.Input.ICommand NextCommand { get; set; }

        public System.Windows.Input.ICommand SelectedMemoryChangedCommand { get; set; }

        public NewFirstSetViewModel(FirstSetType firstSetType)
        {
            // Set first so the setter raises IsToFirstMISecret before Init reads it.
            FirstSetType = firstSetType;
            switch(FirstSetType)
            {
                case FirstSetType.FirstMemory:
                case FirstSetType.None:
                    {
                        ShowPrevious = ShowNext = false;
                        break;
                    }
                case FirstSetType.FirstPro:
                case FirstSetType.FirstMISecret:
                    {
                        ShowNext = true;
                        break;
                    }
            }
            

            // Skip(1) drops the first declared name; from the rest it picks the first one unequal
            // to the current value, so repeated runs toggle between the first two remaining names.
            TestCommand = new RelayCommand(()=> 
            {
                var current = FirstSetType.ToString();

                FirstSetType = (FirstSetType)Enum.Parse(typeof(FirstSetType),
                typeof(FirstSetType).GetEnumNames().Skip(1).First(X=> X!=current));
            });

            Init();

            InitCommands();
        }

        void InitCommands()
        {
            SelectedMemoryChangedCommand = new RelayCommand((object obj) => 
            {
                // A parameter that isn't a MenuInfoVModel becomes null here, which EnsureCommand
                // rejects as no choice.
                var menu = obj as MenuInfoVModel;


                this.DomainCBModel = menu;

            });
            // Next leaves the edition or security page for the memory page, where each first run
            // ends. The edition picked becomes the user's current one, stored locally and themed,
            // as the main window's Pro switch makes it.
            NextCommand = new RelayCommand(async () =>
            {
                // From the security page Next only switches pages; nothing is saved.
                if (FirstSetType == FirstSetType.FirstPro && SelectProVersion != null)
                {
                    Client.Service.WcfService.LocalClientService.SetDicStrsTableData("CurrentProVersion", SelectProVersion.Code);
                    // Codes are DomainType names from GetProVersions, so Enum.Parse turns e.g.
                    // "Server24" back into its member, whose integer value is sent to the service.
                    await this.ExecuteRequestAsync(ClientManager.SetUserCurrentDomainTypeAsync((int)Enum.Parse(typeof(DomainType), SelectProVersion.Code)), "SetUserCurrentDomainTypeAsync");
                    StaticService.CacheService.Current.LoginVersionType = SelectProVersion.Code;
                    // Passes the new code to the "SetThemeColor" handler with a callback that
                    // sends "UpdateColorFromProChanged".
                    MessageBase.NotifyCallBack("SetThemeColor", () => MessageBase.Notify("UpdateColorFromProChanged", ""), ("Normal", SelectProVersion.Code, false));
                }
                // This raises IsToFirstMemory, which EnsureCommand needs before it adds the memory
                // library.
                FirstSetType = FirstSetType.FirstMemory;
                ShowNext = false;
            });
            // Ensure keeps the checked security level, adds the first memory for the chosen domain
            // (the placeholder is no choice) and closes the window.
            EnsureCommand = new RelayCommand(async () =>
            {
                // With no checked item, or Secrets never loaded, the stored level is left as it
                // was.
                var secret = Secrets?.FirstOrDefault(X => X.IsChecked);
                if (secret != null)
                    Client.Service.WcfService.LocalClientService.SetDicStrsTableData("MISecretLevel", secret.Tag);
                if (IsToFirstMemory)
                {
                    if (DomainCBModel == null || DomainCBModel.Name == LangHelper.Language.StringLabel_SelectYourDomain)
                    {
                        RequestViewHelper.Info(LangHelper.Language.StringMsg_SelectDefaultDomainType);
                        return;
                    }
                    // Awaited so IsClose is set only after the add request returns.
                    await this.ExecuteRequestAsync(ClientManager.Proxy.AddMemoryLibAsync((ulong)DomainCBModel.ID), "AddMemoryLibAsync", null, true, true);
                }
                IsClose = true;
            });
        }

        /// <summary>
        /// async void called from the constructor without waiting: the view model is usable before
        /// data arrives. Domains always load; editions only when the cached flag says Pro; levels
        /// only on the security page.
        /// </summary>
        async void  Init()
        {
            await GetDomainData();

            if (StaticService.CacheService.Current.IsProVersion)
                await GetProVersions();
            if (IsToFirstMISecret)
                await GetMISecrets();
        }

        public async Task GetDomainData()
        {
            // Seeding the placeholder before the request lets the combo show the prompt even when
            // loading fails.
            DomainCBModel = new MenuInfoVModel() { Name = LangHelper.Language.StringLabel_SelectYourDomain };


            base.LogRequest("GetDomainsAsync", null);
            var domains = await this.ExecuteRequestAsync(ClientManager.Proxy.GetDomainsAsync(), "GetDomainsAsync", null, true, true);

            // The anonymous projection exists only for the log line; a null result logs as an
            // empty list.
            var list = (domains ?? new List<Core.ClientService.Model.Domain>()).Select(X => new
            {
                Domain = new
                {
                    X.Id,
                    X.Depth,
                    X.Content,
                    Domains = X.Domains == null ? "" : string.Join(",", X.Domains.Select(Y => new { Y.Id, Y.Depth, Y.Content }))
                }
            }).ToList();
            base.LogResult("GetDomainsAsync" + string.Join("\r\n", list.Select(X => X.ToString())), null);

            // Null and empty results both count as failure: the user is told and DomainModels
            // keeps its old value.
            if (domains == null || !domains.Any())
            {
                base.LogResult("GetDomainsAsync", "Failed!");
                RequestViewHelper.Info("Get Domains Failed!");
                return;
            }

            // Only two levels are read: children become Items, their own children are ignored. IDs
            // are cast to int.
            List<MenuInfoVModel> domainMenus = domains.Select(domain =>
            {
                if (domain.Domains == null || !domain.Domains.Any())
                    return new MenuInfoVModel() { Name = domain.Content, ID = (int)domain.Id };

                return new MenuInfoVModel() { Name = domain.Content, ID = (int)domain.Id, Items = new ObservableCollection<MenuInfoVModel>(domain.Domains.Select(d =>
                {
                    return new MenuInfoVModel() { Name = d.Content, ID = (int)d.Id };
                }).ToList()) };

            }).ToList();

            DomainModels = new ObservableCollection<MenuInfoVModel>(domainMenus);
        }

        public async Task GetProVersions()
        {
            // The edition list is fixed in code; each name's position becomes both EnumValue and
            // Id, e.g. Server24 gets 2.
            List<string> proVersions = new List<string>() { DomainType.ProVersion.ToString(),
                DomainType.GarsaTixOffice.ToString(),
                DomainType.Server24.ToString(),
                DomainType.OfflinePackage.ToString(),
                DomainType.GarsaTixWord.ToString()};

            IList<Core.ClientService.Model.DomainTypeItem> list = null;



            list = proVersions.Select(X=> new Core.ClientService.Model.DomainTypeItem()
            {
                 Code= X,
                 Content=X,
                 EnumValue =proVersions.IndexOf(X),
                 Id= (ulong)proVersions.IndexOf(X)
            }).ToList();

            // ProVersion is passed as the current code, and since it is in the list it starts
            // checked.
            Init(list,DomainType.ProVersion.ToString() );
        }

        public async Task  GetMISecrets()
        {
            // The level load itself is synchronous; this wrapper only gives Init something to
            // await.
            GetSecrets();
        }

        void GetSecrets()
        {
            // The chosen security level is kept under the "MISecretLevel" key; the first run
            // stores the first level (No) as the default.
            var userSecret = Client.Service.WcfService.LocalClientService.GetDicStrsTableData("MISecretLevel");


            if (string.IsNullOrEmpty(userSecret))
            {
                userSecret = SecretLevel.No.ToString();
                Client.Service.WcfService.LocalClientService.SetDicStrsTableData("MISecretLevel", userSecret);
            }

            // Each name after the first declared one is both label and Tag; the one equal to the
            // stored value starts checked, and if none matches, none is checked.
            Secrets = new ObservableCollection<LangModel>( Enum.GetNames(typeof(SecretLevel)).Skip(1)
          .Select(
          (Data, Index) => {
              return new LangModel()
              {

                  Name = Data,
                  Tag = Data,
                  IsChecked = Data == userSecret
              };
          }));


        }


        /// <summary>
        /// Builds edition items and checks the one whose code equals CurrentProVersion, else the
        /// first; an empty list leaves SelectProVersion unchanged.
        /// </summary>
        public void Init(IList<Core.ClientService.Model.DomainTypeItem> list, string CurrentProVersion)
        {

            ProVersions = new ObservableCollection<ProVersionModel>(list.Select(X => new ProVersionModel()
            {
                Name = X.Content,
                EnumValue = X.EnumValue,
                Code = X.Code,
                IcoPath = "pack://application:,,,/Update.Entry;component/Icons/"+ X.Code + ".ico"
            }));

            if (ProVersions.Any())
            {
                if (!string.IsNullOrEmpty(CurrentProVersion) && ProVersions.Any(X=>X.Code == CurrentProVersion))
                {

                    ProVersions.First(X=>X.Code== CurrentProVersion).IsChecked = true;
                    SelectProVersion = ProVersions.First(X => X.Code == CurrentProVersion);
                }
                else
                {
                    ProVersions.First().IsChecked = true;
                    SelectProVersion = ProVersions.First();
                }
            }
        }
    }
}

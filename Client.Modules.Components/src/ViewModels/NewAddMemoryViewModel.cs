/*
 * Backs a dialog that adds a memory library for a chosen domain. On load, or on an
 * "UpdateLangMenus" message, InitData fetches the domains and flattens them into a single menu
 * list. SelectedValueChangedCommand stores the picked item in DomainCBModel. OKCommand rejects the
 * placeholder or an empty selection, calls CreateMemoryLib, and closes the dialog only when AddOK
 * says the server accepted the add.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Common;
using Client.Controls.Base;
using Client.Controls.Controls;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Remoting;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.IO.IsolatedStorage;
using System.Security.Policy;
using System.ComponentModel.DataAnnotations;
using Core.ClientService.Model;
using Core.Model;
using Client.Modules.Components.Models;
using System.Linq.Expressions;

namespace Client.Modules.Components.ViewModels
{
    public class NewAddMemoryViewModel : ViewModelBase
    {
        #region 属性

        /// <summary>
        /// FromOK is set both when no domain was chosen and after an add. AddOK tells whether the
        /// last add request succeeded.
        /// </summary>
        public bool FromOK;
        public bool AddOK;

        /// <summary>
        /// Holds the placeholder item that InitData creates until the user picks a real domain.
        /// </summary>
        private MenuInfoVModel _domainCBModel;
        private ObservableCollection<MenuInfoVModel> _domainModels;




        /// <summary>
        /// 选择的领域
        /// </summary>
        public MenuInfoVModel DomainCBModel
        {
            get { return _domainCBModel; }
            set
            {
                _domainCBModel = value;
                this.RaisePropertyChanged("DomainCBModel");
            }
        }

        public RelayCommand SelectedValueChangedCommand
        {
            get;
            set;
        }

        public ObservableCollection<MenuInfoVModel> DomainModels
        {
            get
            {
                return _domainModels;
            }
            set
            {
                _domainModels = value;
                this.RaisePropertyChanged("DomainModels");
            }
        }


        CBViewModel _DomainCBModels;

        public CBViewModel DomainCBModels
        {
            get
            {
                return _DomainCBModels;
            }
            set
            {
                _DomainCBModels = value;
                this.RaisePropertyChanged("DomainCBModels");
            }
        }

        /// <summary>
        /// OK命令
        /// </summary>
        public RelayCommand OKCommand { get; set; }


        public NewAddMemoryViewModel()
        {
            InitCommand();
            InitAggs();

        }
        public void InitAggs()
        {
            // Reloads the list when the language changes, so the domain names and the placeholder
            // label are fetched again in the new language.
            MessageReceiver.MessageReceive(this, "UpdateLangMenus", async (Arg) =>
            {
                await InitData();
            });
        }
        private void InitCommand()
        {
            SelectedValueChangedCommand = new RelayCommand(obj =>
            {
                // The as cast yields null for any other parameter type; that clears the selection,
                // and OKCommand then rejects it.
                MenuInfoVModel model = obj as MenuInfoVModel;

                DomainCBModel = model;
                return;

            });
            OKCommand = new RelayCommand(async () =>
            {
                var model = DomainCBModel;
                // Three cases are rejected: no selection, an item without a name, and the
                // placeholder from InitData, which is recognised only by its localized label text.
                if (DomainCBModel == null || DomainCBModel.Name == null || DomainCBModel.Name == LangHelper.Language.StringLabel_SelectYourDomain)
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_SelectDefaultDomainType);
                    // FromOK is set here even though nothing was added.
                    FromOK = true;
                    return;
                }
                await CreateMemoryLib(model);
                // Only an add the server took closes the dialog; after a failed one it stays open.
                if (AddOK)
                {
                    IsClose = true;
                }

            },
             () =>
             {
                 // The command is always enabled; validation happens inside the execute delegate
                 // instead.
                 return true;
             });




        }
        #endregion  



        #region 更新记忆库  



        /// <summary>
        /// 添加记忆库
        /// </summary>
        public async Task CreateMemoryLib(MenuInfoVModel model)
        {
            LogRequest(nameof(ClientManager.Proxy.AddMemoryLibAsync), model.ID.ToString());
            // added starts as true and becomes false only in the error callback passed to
            // ExecuteRequestAsync, so AddOK records whether that callback ran.
            var added = true;
            await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.AddMemoryLibAsync((ulong)model.ID), nameof(ClientManager.Proxy.AddMemoryLibAsync), () => { added = false; }, true, true);
            LogResult(nameof(ClientManager.Proxy.AddMemoryLibAsync));

            // FromOK is set whatever the outcome; AddOK carries the success or failure.
            FromOK = true;
            AddOK = added;

        }



        #endregion
        #region 本地
        /// <summary>
        /// 加载显示数据 领域菜单
        /// </summary>
        public override async void LoadedAction()
        {
            base.LoadedAction();
            await InitData();
        }
        public async Task InitData()
        {
            // The selection is reset to the placeholder before the request, so the prompt shows
            // even if fetching fails.
            DomainCBModel = new MenuInfoVModel() { Name = LangHelper.Language.StringLabel_SelectYourDomain };

            LogRequest(nameof(ClientManager.Proxy.GetDomainsAsync));
            var domains = await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.GetDomainsAsync(), nameof(ClientManager.Proxy.GetDomainsAsync), null, true, true);
            // This projection exists only for the log line: each domain with its id, depth and
            // content, plus its child domains joined by commas.
            var list = domains?.Select(X => new { Domain = new { X.Id, X.Depth, X.Content, Domains = X.Domains == null ? "" : string.Join(",", X.Domains.Select(Y => new { Y.Id, Y.Depth, Y.Content })) } }).ToList();

            LogResult($"{nameof(ClientManager.Proxy.GetDomainsAsync)}{(list == null ? "" : string.Join("\r\n", list))}");
            // On a null or empty result the user is told and DomainModels keeps its previous
            // contents.
            if (domains == null || !domains.Any())
            {
                LogResult(nameof(ClientManager.Proxy.GetDomainsAsync), "Failed!");
                RequestViewHelper.Info("Get Domains Failed!");
                return;
            }
            // Domains without children are listed as they are. Domains with children are replaced
            // by those children and are not listed themselves. For example, A with no children and
            // B with children B1 and B2 give the menu A, B1, B2. Children are not examined
            // further.
            var level1 = domains.Where(X => X.Domains == null || !X.Domains.Any()).ToList();
            var level2 = domains.Where(X => X.Domains != null && X.Domains.Any()).Select(X => X.Domains).SelectMany(X => X).ToList();
            var models = level1.Concat(level2).ToList();

            var menuItems = models.Select(domain =>
            {
                // The id is narrowed to int here; CreateMemoryLib casts it back to ulong for the
                // request.
                return new MenuInfoVModel() { Name = domain.Content, ID = (int)domain.Id };
            }).ToList();

            // Replacing the whole collection raises DomainModels' change notification, so the
            // bound list rebinds at once.
            DomainModels = new ObservableCollection<MenuInfoVModel>(menuItems);

        }

        #endregion

    }
}

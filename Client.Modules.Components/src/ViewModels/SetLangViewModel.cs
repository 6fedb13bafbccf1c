/*
 * Backs a dialog for choosing which language flags the user keeps, with the selection held at
 * twelve. When the view loads, InitData merges the full flag list from LocalClientService with the
 * user's saved flags, marking saved ones selected and restoring the source and target languages.
 * CheckedCommand trims the selection when it grows past twelve and never touches the source or
 * target language. OK saves the selected flags through the same service and publishes them in
 * RetFlags only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Client.Common.ViewModel;
using Prism.Interactivity.InteractionRequest;
using Client.EntityModels.Login;
using System.Collections.ObjectModel;
using Client.Controls.Base;
using Client.MapModels;
using Client.Service.WcfService;
using Client.Common.Extessions;
using Client.Service.StaticService;

namespace Client.Modules.Components.ViewModels
{
    public class SetLangViewModel : ViewModelBase, IInteractionRequestAware
    {
        private bool _IsLoaded;
        private ICallBackNotification _notification;
        private ObservableCollection<FlagInfoVModel> _FlagLists;
        public RelayCommand CheckedCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }
        public bool IsLoaded { get => _IsLoaded; set => SetProperty(ref _IsLoaded, value); }
        public INotification Notification { get => _notification; set => SetProperty(ref _notification, (ICallBackNotification)value); }
        public ObservableCollection<FlagInfoVModel> FlagLists
        {
            get => _FlagLists;
            set
            {
                _FlagLists = value;
                RaisePropertyChanged("FlagLists");
            }
        }

        public IEnumerable<FlagInfoVModel> RetFlags { get; set; }
        private LocalClientService LocalClientService = new LocalClientService();

        public SetLangViewModel()
        {
            // OK is always enabled; a failed save leaves RetFlags and IsClose unchanged, so the
            // dialog keeps the user's choices.
            OKCommand = new RelayCommand(async () =>
            {
                var ret = FlagLists.Where(t => t.IsSelected).ToList();
                var saved = await LocalClientService.SaveUserFlags(ret.ToList().Select(t => FlagInfoMapper.MapVmodelToEntity(t)).ToList());
                if (saved)
                {
                    RetFlags = ret;
                    IsClose = true;
                }
                return;
            }, () => true);
            // Cancel runs no code: nothing is saved and IsClose is not set.
            CancelCommand = new RelayCommand(() =>
            {
                return;
            });
            InitCommand();
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            CheckedCommand = new RelayCommand((obj) =>
            {
                // A parameter that is not a FlagInfoVModel becomes null and is ignored.
                var item = obj as FlagInfoVModel;
                item?.Action(() => 
                {
                    (!item.IsSourceLang && !item.IsTargetLang).TrueAction(() =>
                    {
                        (this.FlagLists.Count(t => t.IsSelected) > 12).TrueAction(() =>
                        {
                            // Reached only for a clicked flag that is neither source nor target,
                            // once more than twelve are selected: with thirteen selected, the last
                            // selected flag that is not the clicked one and is neither source nor
                            // target is cleared, leaving twelve.
                            var canremoveitem = this.FlagLists.LastOrDefault(t => t.IsSelected && t.IsSourceLang == false && t.IsTargetLang == false && t.LangCode != item.LangCode);
                            canremoveitem?.Action(() =>
                            {
                                canremoveitem.IsSelected = false;
                                // Selects the clicked flag again if, after the removal, no flag
                                // with its code is selected.
                                if (!this.FlagLists.Any(t => t.IsSelected && t.LangCode == item.LangCode))
                                {
                                    item.IsSelected = true;
                                }
                            });
                            (this.FlagLists.Count(t => t.IsSelected) < 12).TrueAction(() =>
                            {
                                item.IsSelected = true;
                            });
                        });
                    }).FalseAction(() => 
                    {
                        return;
                    });
                });
            });
            return;
        }

        /// <summary>
        /// FlagLists stays unset until this finishes after the view has loaded.
        /// </summary>
        private async Task InitData()
        {
            var allLangs = await LocalClientService.GetAllFlags();
            // Clears both markers on every flag, so that only the saved source and target set them
            // again below.
            allLangs.ForEach(x => x.IsSourceLang = x.IsTargetLang = false);
            var flags = await LocalClientService.GetUserFlags();

            var sourceLang = flags.FirstOrDefault(T => T.IsSourceLang);
            var targetLang = flags.FirstOrDefault(T => T.IsTargetLang);

            flags.ForEach((flag) =>
            {
                try
                {
                    // A saved code missing from the full list makes FirstOrDefault return null,
                    // and the empty catch absorbs the resulting exception, so that code is
                    // skipped.
                    allLangs.FirstOrDefault(T => T.LangCode == flag.LangCode).IsSelected = true;
                }
                catch (Exception)
                {
                }
            });
            // A source or target language that the saved flags lack, or whose code is not in the
            // full list, leaves no flag marked.
            allLangs.Where(T => T.LangCode == sourceLang?.LangCode).ToList().ForEach(T => T.IsSourceLang = true);
            allLangs.Where(T => T.LangCode == targetLang?.LangCode).ToList().ForEach(T => T.IsTargetLang = true);
            // The marked full list goes through FlagInfo4Lang, with the source-language
            // ToLangString as its code-to-text function, and is then mapped to view models.
            this.FlagLists = new ObservableCollection<FlagInfoVModel>(LocalClientService.FlagInfo4Lang(allLangs, str => str.ToLangString(ToLangType.Source)).Select(t => FlagInfoMapper.MapEntityToVModel(t)));
            var debugstr = string.Join(",", FlagLists.Select(X => X.LangCode));
            Console.WriteLine("FlagLists->" + debugstr);
            return;
        }

        /// <summary>
        /// Because this method is async void, its caller does not wait for the load, and FlagLists
        /// is replaced only when InitData ends.
        /// </summary>
        public override async void LoadedAction()
        {
            await InitData();
        }
    }
}

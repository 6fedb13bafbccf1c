/*
 * The language lists come from LanguageType less undefined, with the first two as the default
 * pair. OKCommand refuses blank texts, then sends the pair and the chosen language codes to the
 * server for CacheService.Current.MemoryLibId. Only when that request succeeds does it mark the
 * hosting notification confirmed and close the popup. CancelCommand closes without confirming.
 * LoadedAction clears the texts on each opening, while the chosen languages stay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Client.Common;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.Model;
using Prism.Interactivity.InteractionRequest;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The add-sentence-pair popup of the memories and files window (CallNewSentencePairRequest):
    /// adds a pair in the chosen languages to the memory library in use
    /// (CacheService.Current.MemoryLibId), and closes as confirmed once the server holds it.
    /// </summary>
    public class NewSentencePairViewModel : ViewModelBase, IInteractionRequestAware
    {
        private string _source;
        private string _target;
        private MenuInfoVModel _sourceLang;
        private MenuInfoVModel _targetLang;

        public NewSentencePairViewModel()
        {
            // The names keep LanguageType's declared order, so Langs[0] and Langs[1] below are the
            // first two languages once undefined is dropped. The enum needs at least two others,
            // or Langs[1] throws.
            Langs = Enum.GetNames(typeof(LanguageType)).Where(x => x != nameof(LanguageType.undefined))
                .Select(x => new MenuInfoVModel { Tag = x, Name = x.ToLangString() }).ToList();
            SourceLang = Langs[0];
            TargetLang = Langs[1];
            OKCommand = new RelayCommand(async () =>
            {
                if (string.IsNullOrWhiteSpace(Source) || string.IsNullOrWhiteSpace(Target))
                {
                    RequestViewHelper.Info(LangHelper.Language.StringMsg_EnterNullText);
                    return;
                }
                // Starts true, and the failure callback handed to ExecuteRequestAsync clears it. A
                // failed add therefore leaves the popup open, with the texts kept for another try.
                var added = true;
                LogRequest(nameof(ClientManager.Proxy.AddMemoryItemAsync), CacheService.Current.MemoryLibId.ToString());
                await this.ExecuteRequestAsync(ClientManager.Proxy.AddMemoryItemAsync(CacheService.Current.MemoryLibId, Source, Target,
                    SourceLang.Tag.ToEnum<LanguageType>(), TargetLang.Tag.ToEnum<LanguageType>()), nameof(ClientManager.Proxy.AddMemoryItemAsync), () => { added = false; }, true, true);
                if (added)
                {
                    ((IConfirmation)Notification).Confirmed = true;
                    FinishInteraction?.Invoke();
                }
            });
            CancelCommand = new RelayCommand(() => FinishInteraction?.Invoke());
        }

        /// <summary>
        /// Set by the interaction request that opens the popup. OKCommand casts it to
        /// IConfirmation, so it must be one.
        /// </summary>
        public INotification Notification { get; set; }
        public Action FinishInteraction { get; set; }

        /// <summary>
        /// Every language, Tag its code.
        /// </summary>
        public List<MenuInfoVModel> Langs { get; }
        public MenuInfoVModel SourceLang { get => _sourceLang; set => SetProperty(ref _sourceLang, value); }
        public MenuInfoVModel TargetLang { get => _targetLang; set => SetProperty(ref _targetLang, value); }
        public string Source { get => _source; set => SetProperty(ref _source, value); }
        public string Target { get => _target; set => SetProperty(ref _target, value); }
        public RelayCommand OKCommand { get; }
        public RelayCommand CancelCommand { get; }

        /// <summary>
        /// Each time the popup opens, it starts with empty texts.
        /// </summary>
        public override void LoadedAction()
        {
            base.LoadedAction();
            // Only the texts are cleared; SourceLang and TargetLang keep the last choice.
            Source = Target = null;
        }
    }
}

using Client.Common.ViewModel;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The chat addresses (ChatAddress): the two addresses shown, and the pause before the next
    /// refresh, which the view counts down in Counter while CantRefrensh is set.
    /// </summary>
    public class ChatAddressViewModel : ViewModelBase
    {
        private bool _isLoadedReady;
        private bool _cantRefrensh;
        private int _counter;
        private string _myUrl;
        private string _yourUrl;

        public bool IsLoadedReady { get => _isLoadedReady; set => SetProperty(ref _isLoadedReady, value); }

        public bool CantRefrensh { get => _cantRefrensh; set => SetProperty(ref _cantRefrensh, value); }

        public int Counter { get => _counter; set => SetProperty(ref _counter, value); }

        public string MyUrl { get => _myUrl; set => SetProperty(ref _myUrl, value); }

        public string YourUrl { get => _yourUrl; set => SetProperty(ref _yourUrl, value); }
    }
}

/*
 * Bindable holder for an address string. It is set through the base class's SetProperty, so views
 * bound to Address are notified.
 */
using Client.Common.ViewModel;

namespace Client.Controls.ViewModel
{
    public class WebExplorerViewModel : ViewModelBase
    {
        private string _address;
        public string Address
        {
            get { return _address; }
            set
            {
                SetProperty(ref _address, value);
            }
        }

        public WebExplorerViewModel()
        {
        }
    }
}

using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels {
    /// <summary>
    /// List view for comparing files; it uses only the shared base behaviour.
    /// </summary>
    public  class CompareViewModel : BaseListOpreationViewModel<ConvertModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.CompareView;

        public CompareViewModel() : base()
        {
        }
    }
}

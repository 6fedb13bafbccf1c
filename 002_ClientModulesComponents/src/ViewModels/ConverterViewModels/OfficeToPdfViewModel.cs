using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// List view for converting office files to PDF; it uses only the shared base behaviour.
    /// </summary>
    public class OfficeToPdfViewModel : BaseListOpreationViewModel<ConvertModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.OfficeToPdfView;

        public OfficeToPdfViewModel() : base()
        {
        }
    }
}

using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// List view for merging or splitting PDFs; it uses only the shared base behaviour.
    /// </summary>
    public  class PdfCombinedSplitViewModel : BaseListOpreationViewModel<ConvertModel>
    {

        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfCombinedSplitView;

        public PdfCombinedSplitViewModel() 
        {

        }
    }
}

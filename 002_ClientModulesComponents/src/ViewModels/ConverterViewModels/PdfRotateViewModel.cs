using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// PDF旋转
    /// </summary>
    public class PdfRotateViewModel : BaseListOpreationViewModel<PdfModel>
    {
        /// <summary>
        /// Same base and item type as the other PDF pages; this key alone marks the page as the
        /// rotate view.
        /// </summary>
        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfRotateView;
    }
}

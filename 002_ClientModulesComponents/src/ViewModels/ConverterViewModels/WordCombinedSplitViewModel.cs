using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// word合并检测
    /// </summary>
    public class WordCombinedSplitViewModel : BaseListOpreationViewModel<PdfModel>
    {
        /// <summary>
        /// This page also lists PdfModel items; only this key sets it apart from the PDF pages.
        /// </summary>
        public override ViewEnum? ViewEnum => Enums.ViewEnum.WordCombinedSplitView;
    }
}

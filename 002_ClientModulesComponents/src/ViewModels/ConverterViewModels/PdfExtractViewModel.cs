using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// PDF抽取
    /// </summary>
    public class PdfExtractViewModel : BaseListOpreationViewModel<PdfModel>
    {
        /// <summary>
        /// Same base and item type as the other PDF pages; this key alone marks the page as the
        /// extract view.
        /// </summary>
        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfExtractView;
    }
}

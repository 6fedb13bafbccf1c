using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;


namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// PDF加解密
    /// </summary>
    public class PdfCryptoViewModel : BaseListOpreationViewModel<PdfModel>
    {
        /// <summary>
        /// Only the view key and the PdfModel item type set this page apart; the list behaviour
        /// comes from the shared base.
        /// </summary>
        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfCryptoView;
    }
}

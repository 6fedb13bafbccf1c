using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using Core.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// List view for converting office files to PDF.
    /// </summary>
    public class OfficeToPdfViewModel : BaseListOpreationViewModel<ConvertModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.OfficeToPdfView;

        public OfficeToPdfViewModel() : base()
        {
        }

        /// <summary>
        /// The server makes each Office document or picture into a PDF of the same name.
        /// </summary>
        public override Task Convert(List<ConvertModel> fileInfoList)
        {
            return ConvertEach(fileInfoList, "pdf", row => ConvertOnServer(row, TgtFileTypeForPdfOrImage.Pdf));
        }
    }
}

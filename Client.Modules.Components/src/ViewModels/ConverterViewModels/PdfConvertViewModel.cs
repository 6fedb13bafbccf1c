using Client.Common;
using Client.Common.ViewModel;
using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using Client.Service.StaticService;
using Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Modules.Components.ViewModels.ConverterViewModels
{
    /// <summary>
    /// PDF文件转换: PDFs and pictures into the type chosen in SelectPdfToType.
    /// </summary>
    public class PdfConvertViewModel : BaseListOpreationViewModel<PdfModel>
    {
        public override ViewEnum? ViewEnum => Enums.ViewEnum.PdfConvertView;

        /// <summary>
        /// Asks for the target type, then converts the files into it.
        /// </summary>
        public override Task Convert(List<PdfModel> fileInfoList)
        {
            CacheService.Current.ShiftType = fileInfoList.All(x => AsyncExtessions.ValidateConvertrFile(x.FilePath)) ? ShiftType.Image : ShiftType.Pdf;
            var notification = new CallBackNotification();
            Client.Modules.Components.LocalHelper.LocalHelper.ShowSelectPdfToType(notification);
            // CallBackItem is (the checked type, the split count); a conversion takes the type.
            return notification.Confirmed && notification.CallBackItem is ValueTuple<KeyValueModel<int, FileTypeV2Model>, int> choice
                ? ConvertTo(fileInfoList, choice.Item1.Value.FileType) : Task.CompletedTask;
        }

        /// <summary>
        /// The types are made on the server (Auto is Docx).
        /// </summary>
        public Task ConvertTo(List<PdfModel> fileInfoList, TgtFileTypeForPdfOrImage tgtType)
        {
            var tgtName = tgtType == TgtFileTypeForPdfOrImage.Auto ? TgtFileTypeForPdfOrImage.Docx : tgtType;
            return ConvertEach(fileInfoList, tgtName.ToString().ToLower(), row => ConvertOnServer(row, tgtType));
        }
    }
}

using Client.Modules.Components.Enums;
using Client.Modules.Components.Models;
using PdfSharp.Pdf.IO;
using System.Collections.Generic;
using System.Threading.Tasks;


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

        public EncryptAndDecryptEnum EncryptAndDecryptEnum { get; set; }

        /// <summary>
        /// Encrypting gives each file its open password (OpenPwd) and edit password (EditPwd, the
        /// owner's); decrypting opens it with its edit password, else its open password, and saves
        /// it without either.
        /// </summary>
        public override Task Convert(List<PdfModel> fileInfoList)
        {
            var encrypt = EncryptAndDecryptEnum == EncryptAndDecryptEnum.Encrypt;
            return ConvertEach(fileInfoList, "pdf", async row =>
            {
                var target = Target(row, encrypt ? "_encrypt" : "_decrypt");
                var password = encrypt ? null : string.IsNullOrEmpty(row.EditPwd) ? row.OpenPwd : row.EditPwd;
                using (var document = PdfReader.Open(row.FilePath, password, PdfDocumentOpenMode.Modify))
                {
                    if (encrypt)
                    {
                        document.SecuritySettings.UserPassword = row.OpenPwd;
                        document.SecuritySettings.OwnerPassword = row.EditPwd;
                    }
                    else
                    {
                        document.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
                    }
                    document.Save(target);
                }
                return target;
            });
        }
    }
}

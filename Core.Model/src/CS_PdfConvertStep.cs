using System;

namespace Core.Model
{
    /// <summary>
    /// 服务端Pdf转换步骤
    /// </summary>
    [Serializable]
    public enum CS_PdfConvertStep
    {
        /// <summary>
        /// 翻服务端pdf转换步骤
        /// </summary>
        TS_PdfConvertStep,
        /// <summary>
        /// Ftp下载到本地
        /// </summary>
        FtpToLocal,
        /// <summary>
        /// 上传到本地
        /// </summary>
        ToClient,
        /// <summary>
        /// 已完成
        /// </summary>
        Finish
    }
}

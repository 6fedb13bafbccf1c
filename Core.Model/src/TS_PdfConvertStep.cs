using System;

namespace Core.Model
{
    /// <summary>
    /// 翻译服务端Pdf转换步骤
    /// </summary>
    [Serializable]
    public enum TS_PdfConvertStep
    {
        /// <summary>
        /// 下载到本地
        /// </summary>
        ToLocal,
        /// <summary>
        /// Pdf转换
        /// </summary>
        PdfConvertStep,
        /// <summary>
        /// 上传Ftp
        /// </summary>
        ToFtp
    }
}

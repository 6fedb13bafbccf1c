using System;

namespace Core.Model
{
    /// <summary>
    /// 翻译服务端翻译步骤
    /// </summary>
    [Serializable]
    public enum TS_TranslateStep
    {
        /// <summary>
        /// 下载到本地
        /// </summary>
        ToLocal,
        /// <summary>
        /// 翻译
        /// </summary>
        TranslateStep,
        /// <summary>
        /// 上传Ftp
        /// </summary>
        ToFtp
    }
}

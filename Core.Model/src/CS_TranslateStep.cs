using System;

namespace Core.Model
{
    /// <summary>
    /// 服务端翻译步骤
    /// </summary>
    [Serializable]
    public enum CS_TranslateStep
    {
        /// <summary>
        /// 服务端翻译步骤
        /// </summary>
        TS_TranslateStep,
        /// <summary>
        /// Ftp下载到本地
        /// </summary>
        ToLocal,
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

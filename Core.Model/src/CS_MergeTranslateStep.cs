using System;

namespace Core.Model
{
    /// <summary>
    /// 服务端合并翻译步骤
    /// </summary>
    [Serializable]
    public enum CS_MergeTranslateStep
    {
        /// <summary>
        /// 预处理
        /// </summary>
        CS_PreTranslateStep,
        /// <summary>
        /// 翻译步骤
        /// </summary>
        CS_TranslateSteps,
        /// <summary>
        /// 合并文件步骤，即从ftp下载到客户端进度。
        /// </summary>
        CS_MergeFileStep,
        /// <summary>
        /// 已完成
        /// </summary>
        Finish
    }
}

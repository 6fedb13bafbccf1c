using System;

namespace Core.Model
{
    /// <summary>
    /// 服务端文件合并步骤
    /// </summary>
    [Serializable]
    public enum CS_MergeFileStep
    {
        /// <summary>
        /// 合并文件
        /// </summary>
        MergeFile,
        /// <summary>
        /// 上传到客户端
        /// </summary>
        ToClient
    }
}

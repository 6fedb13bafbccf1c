using System;

namespace Core.Model
{
    /// <summary>
    /// 服务端导入记忆库进度步骤
    /// </summary>
    [Serializable]
    public enum CS_ImportMemoryLibStep
    {
        /// <summary>
        /// 上传Ftp
        /// </summary>
        ToFtp,
        /// <summary>
        /// 保存数据库
        /// </summary>
        SaveToDb,
    }
}

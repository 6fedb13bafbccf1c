using System;

namespace Core.Model.Bll
{
    /// <summary>
    /// PC端启动用户剩余信息的结构
    /// </summary>
    [Serializable]
    public class UserRemainWords
    {
        /// <summary>
        /// 剩余PDF页数
        /// </summary>
        public int RemainPdfPages { get; set; }
        /// <summary>
        /// 剩余字数
        /// </summary>
        public int RemainWords { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        public DateTimeOffset? DateDue { get; set; }
    }
}

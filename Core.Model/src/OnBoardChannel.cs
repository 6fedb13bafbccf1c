using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 入驻渠道
    /// </summary>
    public enum OnBoardChannel
    {
        /// <summary>
        /// 云译通
        /// </summary>
        [Description("云译通")]
        TELBEZO = 0,
        /// <summary>
        /// 译小帅
        /// </summary>
        [Description("译小帅")]
        YXS = 1,
        /// <summary>
        /// 译念
        /// </summary>
        [Description("译念")]
        YN = 2,
        /// <summary>
        /// 广交会
        /// </summary>
        [Description("广交会")]
        GJH = 3,
    }
}

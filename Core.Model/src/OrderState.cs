namespace Core.Model
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderState
    {
        /// <summary>
        /// 已生成
        /// </summary>
        Init = 0,
        #region 支付

        /// <summary>
        /// 支付中
        /// </summary>
        Paying = 110,

        /// <summary>
        /// 支付失败
        /// </summary>
        PayError = 189,

        /// <summary>
        /// 支付完成
        /// </summary>
        PayComplete = 190,

        #endregion

        #region 退款

        /// <summary>
        /// 退款中
        /// </summary>
        Refounding = 210,

        /// <summary>
        /// 退款完成
        /// </summary>
        RefoundComplete = 290,

        #endregion

        #region 取消

        /// <summary>
        /// 取消
        /// </summary>
        Canceling = 310,

        /// <summary>
        /// 取消完成
        /// </summary>
        CancelComplete = 390,

        #endregion
    }
}

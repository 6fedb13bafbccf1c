using System;

namespace Core.Model.Bll
{
    /// <summary>
    /// 产品服务
    /// </summary>
    [Serializable]
    public class ProductServiceInfo
    {
        /// <summary>
        /// 产品类型
        /// </summary>
        public ProductServiceType ProductService { get; set; }
        /// <summary>
        /// 充值量
        /// </summary>
        public int RechargeQuantity { get; set; }
        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal RechargeAmount { get; set; }
        /// <summary>
        /// 充值数量有效日期
        /// </summary>
        public DateTimeOffset DateDue { get; set; }
        /// <summary>
        /// 减额充值备注描述
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// 分配模式
        /// </summary>
        public RemainInfoAssignModel AssignModel { get; set; }
    }
}

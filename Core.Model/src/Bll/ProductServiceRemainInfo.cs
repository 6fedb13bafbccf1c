using System;

namespace Core.Model.Bll
{
    /// <summary>
    /// 产品服务剩余信息
    /// </summary>
    [Serializable]
    public class ProductServiceRemainInfo
    {
        /// <summary>
        /// 产品类型
        /// </summary>
        public ProductServiceType ProductService { get; set; }
        /// <summary>
        /// 初始总数量
        /// </summary>
        public int InitTotalQuantity { get; set; }
        /// <summary>
        /// 剩余数量
        /// </summary>
        public int RemainQuantity { get; set; }
        /// <summary>
        /// 产品服务到期时间
        /// </summary>
        public DateTimeOffset DateDue { get; set; }
    }
}

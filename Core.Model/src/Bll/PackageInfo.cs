using System;
using System.ComponentModel;

namespace Core.Model.Bll
{
    /// <summary>
    /// 套餐信息
    /// </summary>
    [Serializable]
    public class PackageInfo
    {
        /// <summary>
        /// 套餐到期时间
        /// </summary>
        [DisplayName("套餐到期时间")]
        public DateTimeOffset PackageDateDue { get; set; }
        /// <summary>
        /// 套餐总字数，假如没购买服务记录为0
        /// </summary>
        [DisplayName("套餐总字数")]
        public int PackageTotalWords { get; set; }
        /// <summary>
        /// 套餐剩余总字数，假如没购买服务记录为0
        /// </summary>
        [DisplayName("套餐剩余字数")]
        public int PackageRemainWords { get; set; }
        /// <summary>
        /// 购买套餐Id
        /// </summary>        
        [DisplayName("购买套餐Id")]
        public ulong PackageGoodsId { get; set; }
        /// <summary>
        /// 套餐支付方式
        /// </summary>
        [DisplayName("套餐支付方式")]
        public PricingWay PackagePricing { get; set; }
    }
}

/*
 * Lists the states of a conversion job. Each member carries a Description attribute with Chinese
 * label text that reflection-based code can read.
 */
using System.ComponentModel;

namespace Client.Modules.Components.Enums
{
    public enum ConvertStatus
    {
        [Description("不可用")]
        UnUsed,
        [Description("待转换")]
        Waiting,
        [Description("已完成")]
        Successed,
        [Description("已中止")]
        Canceled,
        [Description("转换中")]
        Processing,
        [Description("转换失败")]
        Failed,
        [Description("取消中")]
        Canceling,
    }
}

using System.Diagnostics.CodeAnalysis;

namespace Core.Model
{
    /// <summary>
    /// 资料业务类型,每个业务类型下都有自己的资源(功能点或字段名称)
    /// </summary>
    public enum ResBusinessType
    {
        /// <summary>
        /// 客户端登录窗口
        /// </summary>
        ClientLogin = 0,

        /// <summary>
        /// Web翻译
        /// </summary>
        WebTranslate = 1,
    }
}

using System.Diagnostics.CodeAnalysis;

namespace Core.Model.Bll
{
    /// <summary>
    /// Input for one user operation log entry; LogCategory and LogType default to Normal and Action
    /// when left unset, since both are zero.
    /// </summary>
    public class UserOperationLogParameter
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public ulong AppUserId { get; set; }

        /// <summary>
        /// 组织Id
        /// </summary>
        public ulong OrganizationId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 用户操作日志类型
        /// </summary>
        public UserOperationLogType UserOperationLogType { get; set; }

        /// <summary>
        /// 访问平台
        /// </summary>
        public AccessPlatformType AccessPlatformType { get; set; }

        /// <summary>
        /// 请求Ip
        /// </summary>
        public string RequestIp { get; set; }

        /// <summary>
        /// 请求Url
        /// </summary>
        public string RequestUrn { get; set; }

        /// <summary>
        /// 日志分类
        /// </summary>
        public ELogCategory LogCategory { get; set; }

        /// <summary>
        /// 日志参数
        /// </summary>
        public string LogParam { get; set; }

        /// <summary>
        /// 日志类型
        /// </summary>
        public ELogType LogType { get; set; }
    }
}

namespace Core.Model
{
    /// <summary>
    /// 系统分配对象
    /// </summary>
    public enum SystemInfoType
    {
        /// <summary>
        /// 全域记忆共享组织机构
        /// </summary>
        GlobalMemoryOrganization = 1,

        /// <summary>
        /// 余额到期时间(天数)
        /// </summary>
        DateDueDay = 17,

        /// <summary>
        /// 余额(万字)
        /// </summary>
        RemainWords = 18,

        /// <summary>
        /// 可用范围
        /// </summary>
        UserScope = 19
    }
}

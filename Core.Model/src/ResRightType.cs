namespace Core.Model
{
    /// <summary>
    /// 权限类型枚举--功能点
    /// </summary>   
    public enum ResRightType
    {
        /// <summary>
        /// 不可见
        /// </summary>
        Invisible = 0,

        /// <summary>
        /// 可见、可编辑
        /// </summary>
        VisibleAndEdit = 1,

        /// <summary>
        /// 可见,不可编辑
        /// </summary>
        Visible = 2,

        /// <summary>
        /// 无覆盖
        /// </summary>
        NoneOverride = 4096
    }
}

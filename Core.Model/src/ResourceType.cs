namespace Core.Model
{
    /// <summary>
    /// Values are spaced widely apart; stored numbers must not be renumbered.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// 菜单
        /// </summary>
        Menu = 4097,

        /// <summary>
        /// 按钮
        /// </summary>
        Button = 8193,

        /// <summary>
        /// 虚拟功能
        /// </summary>
        VirtualFun = 1048576,
    }
}

namespace Core.Model.CustomEnum
{
    /// <summary>
    /// SelfOAuth is 0 and is the default.
    /// </summary>
    public enum TripartiteType
    {
        /// <summary>
        /// 自己的授权
        /// </summary>
        SelfOAuth=0
    }
}

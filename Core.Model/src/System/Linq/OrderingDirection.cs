namespace System.Linq
{
    /// <summary>
    /// Asc is 0 and is the default.
    /// </summary>
    [Serializable]
    public enum OrderingDirection
    {
        /// <summary>
        /// 顺序
        /// </summary>
        Asc = 0,

        /// <summary>
        /// 倒序
        /// </summary>
        Desc = 1
    }
}

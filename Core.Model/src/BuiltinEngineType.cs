namespace Core.Model
{
    /// <summary>
    /// Values 0 to 3 differ from TranslateEngineType, where UserMemoryLib is 10 and Term is 240.
    /// </summary>
    public enum BuiltinEngineType
    {
        /// <summary>
        /// 核心记忆库
        /// </summary>
        CoreMemoryLib = 0,
        /// <summary>
        /// 用户记忆库
        /// </summary>
        UserMemoryLib = 1,
        /// <summary>
        /// 文件库
        /// </summary>
        FileLib = 2,
        /// <summary>
        /// 术语
        /// </summary>
        Term = 3
    }
}

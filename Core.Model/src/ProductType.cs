namespace Core.Model
{
    public enum ProductType
    {
        /// <summary>
        /// TELBEZO at 0 is the default for an unset ProductType.
        /// </summary>
        TELBEZO = 0,//云译通，default
        LSPs = 1,//LSPs,本地端启动
        MiAE = 2,
        /// <summary>
        /// The third-party CAT editor that opens a history file online.
        /// </summary>
        CAT = 3,
    }
}

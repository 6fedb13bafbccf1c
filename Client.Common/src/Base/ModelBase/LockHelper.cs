namespace Client.Base.ModelBase
{
    /// <summary>
    /// The idle lock's state, shared through LockInfo: the offline editions lock the program after
    /// LockTimeinMinutes without input (0 or less: no lock).
    /// </summary>
    public class LockHelper : ModelBase
    {
        private bool _isLockApp;
        private bool _isLocked;

        public static LockHelper LockInfo { get; } = new LockHelper();

        public double LockTimeinMinutes { get; set; }

        /// <summary>
        /// Whether the lock timer may run; open dialogs clear it.
        /// </summary>
        public bool IsLockApp { get => _isLockApp; set => SetProperty(ref _isLockApp, value); }

        /// <summary>
        /// Whether the program is locked now.
        /// </summary>
        public bool IsLocked { get => _isLocked; set => SetProperty(ref _isLocked, value); }
    }
}

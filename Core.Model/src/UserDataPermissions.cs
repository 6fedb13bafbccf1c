namespace Core.Model
{
    /// <summary>
    /// Ids used to look up data permissions for a user in an organisation.
    /// </summary>
    public class UserDataPermissions
    {
        /// <summary>
        /// 用于检索 DataPermission的 UserId
        /// </summary>
        public ulong? UserId { get; set; }
        /// <summary>
        /// 用于检索 DataPermission的 AppUserId
        /// </summary>
        public ulong? AppUserId { get; set; }


        public ulong OrgId { get; set; }

        /// <summary>
        /// Null when the organisation has no parent recorded.
        /// </summary>
        public ulong? OrgParentId { get; set; }

    }
}

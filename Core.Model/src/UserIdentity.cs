/*
 * Describes the signed-in user: ids, name, organization, user type, and the lists of
 * organizations, domain types and data permissions that apply. IsManager is derived from Type, and
 * IsRoot from OrganizationId.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;

namespace Core.Model
{
    public class UserIdentity
    {
        /// <summary>
        /// IsRoot compares against this value, so a user belongs to the root when OrganizationId is
        /// 1.
        /// </summary>
        public static readonly ulong OrganizationRootId = 1;

        public ulong AppUserId { get; set; }

        public ulong UserId { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// 个人所属公司
        /// </summary>
        public ulong OrganizationId { get; set; }

        public bool IsManager => Type == UserType.Manager;

        public bool IsRoot => OrganizationId == OrganizationRootId;

        /// <summary>
        /// 当前为管理员且有下级机构，那么该属性表示当前管理员能够管理的机构Id的集合
        /// </summary>
        public List<ulong> ManageOrganizationIds { get; set; }

        public UserType Type { get; set; }

        public List<ulong> DomainTypeIds { get; set; }

        public List<UserDataPermissions> DataPermissions { get; set; }

    }
}

/*
 * Holds the fixed role ids and role names, and maps a user type to the role names it receives.
 * ConstValues is built by F.GetConsts with a filter that keeps members whose names end in
 * RoleName. Roles lists those values as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public static class RoleConst
    {
        public static Dictionary<string, object> ConstValues { get; } = F.GetConsts(typeof(RoleConst),
                fi => fi.Name.EndsWith("RoleName"));

        /// <summary>
        /// Static initializers run in textual order, so ConstValues is already filled when this
        /// line reads it; moving this line above ConstValues would leave it null here.
        /// </summary>
        public static string[] Roles { get; } = ConstValues.Select(x => x.Value.ToString()).ToArray();

        /// <summary>
        /// Each role has an id constant paired with a name constant; the ids are not in declaration
        /// order.
        /// </summary>
        public const ulong AdminRoleId = 1;
        public const string AdminRoleName = "Administrators";

        public const ulong CustomerApproveRoleId = 4;
        public const string CustomerApproveRoleName = "CustomerApprove";

        public const ulong GuestRoleId = 10;
        public const string GuestRoleName = "Guestes";

        public const string EnterpriseRoleName = "Enterprise";
        public const ulong EnterpriseRoleId = 12;

        public const string CompanyAdminRoleName = "CompanyAdmin";
        public const ulong CompanyAdminRoleId = 7;

        public const string CompanyEmployeeRoleName = "CompanyEmployee";
        public const ulong CompanyEmployeeRoleId = 8;

        public const string PersonalUserRoleName = "PersonalUser";
        public const ulong PersonalUserRoleId = 6;

        public const string PDFConvertRoleName = "DrariniaConvert";
        public const ulong PDFConvertRoleId = 2;

        public const string PdfConvertAccuracyRoleName = "DrariniaConvertAccuracy";
        public const ulong PdfConvertAccuracyRoleId = 11;

        public const string DeveloperRoleName = "Developer";
        public const ulong DeveloperRoleId = 5;

        /// <summary>
        /// Only Manager, User and PersonalUser map to a role, and each maps to exactly one name.
        /// Any other UserType returns an empty list, never null.
        /// </summary>
        public static List<string> GetUserRoles(UserType userType)
        {
            var list = new List<string>();
            switch (userType)
            {
                case UserType.Manager:
                    list.Add(CompanyAdminRoleName);
                    break;
                case UserType.User:
                    list.Add(CompanyEmployeeRoleName);
                    break;
                case UserType.PersonalUser:
                    list.Add(PersonalUserRoleName);
                    break;
                default:
                    break;
            }

            return list;
        }
    }
}

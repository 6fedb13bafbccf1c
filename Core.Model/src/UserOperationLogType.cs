using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// Values are grouped by area: 100000 login, 200000 translation, 300000 chat, and 400xxx for
    /// administration. Within administration the hundreds pick the subject: 1 organisation, 2 user,
    /// 3 role, 4 dongle, 5 recharge, 6 log viewing, 7 security configuration. Each action is a unit
    /// step inside its block, for example 400208 for word distribution. New actions should follow
    /// this pattern, and stored values must never be renumbered.
    /// </summary>
    public enum UserOperationLogType
    {
        /// <summary>
        /// 登录
        /// </summary>
        [Description("登录")]
        Login = 100000,

        /// <summary>
        /// 翻译
        /// </summary>
        [Description("翻译")]
        Translation = 200000,

        /// <summary>
        /// 即时聊天
        /// </summary>
        [Description("即时聊")]
        InstantChat = 300000,

        /// <summary>
        /// 添加组织机构
        /// </summary>
        [Description("添加组织机构")]
        AddOrganization = 400100,

        /// <summary>
        /// 编辑组织机构
        /// </summary>
        [Description("编辑组织机构")]
        EditOrganization = 400101,

        /// <summary>
        /// 删除组织机构
        /// </summary>
        [Description("删除组织机构")]
        DeleteOrganization = 400102,

        /// <summary>
        /// 添加机器码
        /// </summary>
        [Description("添加机器码")]
        AddMachineCode = 400103,

        /// <summary>
        /// 添加用户
        /// </summary>
        [Description("添加用户")]
        AddUser = 400200,

        /// <summary>
        /// 编辑用户
        /// </summary>
        [Description("编辑用户")]
        EditUser = 400201,

        /// <summary>
        /// 删除用户
        /// </summary>
        [Description("删除用户")]
        DeleteUser = 400202,

        /// <summary>
        /// 用户配置
        /// </summary>
        [Description("用户配置")]
        UserConfiguration = 400203,

        /// <summary>
        /// 重置密码
        /// </summary>
        [Description("重置密码")]
        ResetUserPassWord = 400204,

        /// <summary>
        /// 解除绑定
        /// </summary>
        [Description("解除绑定")]
        RemoveBound = 400205,

        /// <summary>
        /// 禁用
        /// </summary>
        [Description("禁用")]
        Forbidden = 400206,

        /// <summary>
        /// 解除禁用
        /// </summary>
        [Description("解除禁用")]
        RemoveForbidden = 400207,

        /// <summary>
        /// 分配字数
        /// </summary>
        [Description("分配字数")]
        WordDistribution = 400208,

        /// <summary>
        /// 快速创建用户
        /// </summary>
        [Description("快速创建用户")]
        FastCreateUser = 400209,

        /// <summary>
        /// 添加角色
        /// </summary>
        [Description("添加角色")]
        AddRole = 400300,

        /// <summary>
        /// 修该角色
        /// </summary>
        [Description("修该角色")]
        EditRole = 400301,

        /// <summary>
        /// 删除角色
        /// </summary>
        [Description("删除角色")]
        DeleteRole = 400302,

        /// <summary>
        /// 角色权限关联
        /// </summary>
        [Description("角色权限关联")]
        SaveRightsToRole = 400303,

        /// <summary>
        /// 加密狗添加
        /// </summary>
        [Description("加密狗添加")]
        AddDongle = 400400,

        /// <summary>
        /// 加密狗修改
        /// </summary>
        [Description("加密狗修改")]
        EditDongle = 400401,

        /// <summary>
        /// 加密狗删除
        /// </summary>
        [Description("加密狗删除")]
        DeleteDongle = 400402,

        /// <summary>
        /// 加密狗绑定用户
        /// </summary>
        [Description("加密狗绑定用户")]
        AssociatedDongleToUser = 400403,

        /// <summary>
        /// 充值中心
        /// </summary>
        [Description("充值中心")]
        VoucherCenter = 400500,

        /// <summary>
        /// 查看日志
        /// </summary>
        [Description("查看日志")]
        CheckLog = 400600,

        /// <summary>
        /// 修改安全配置
        /// </summary>
        [Description("修改安全配置")]
        EditSecurityConfig = 400700
    }
}

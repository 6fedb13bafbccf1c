using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.Model;

namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// The sign-in behind the login panels (LoginInputView, SecretUserLoginView), and the user
    /// names signed in here that their combo boxes offer.
    /// </summary>
    public static class LoginHelper
    {
        private const string LoginUsersTable = "LoginUsers";

        /// <summary>
        /// Signs in. The server's answer becomes the user, the edition (DomainType) and the domain
        /// edition of CacheService.Current, the user's languages (Flags) and saved bilingual layout
        /// (DoubleLangEnum) are cached, the output folders get their default when unset, and the
        /// user name is kept for the next sign-in.
        /// A refused account throws the server's fault and changes none of these.
        /// </summary>
        public static async Task<LoginResult> LoginAsync(string userName, string password)
        {
            var result = await ClientManager.LoginAsync(userName, password, LoginApp.client);
            CacheService.Current.User = new UserInfoVModel { UserName = result.UserName, Password = password };
            CacheService.Current.DomainType = result.DomainType;
            CacheService.Current.IsProVersion = result.DomainType == LocalHelper.Pro;
            CacheService.Current.LoginVersionType = result.CurrentDomainType;
            CacheService.Current.ViewProcess = CurrentViewProcess.Sucess;
            LocalClientService.SetDicStrsTableData("CurrentProVersion", result.CurrentDomainType);
            await new LocalClientService().GetUserFlags();
            CacheService.Current.DoubleLangEnum = new LocalClientService().GetUserConfiguration((k, v) => k == result.UserName.ToLower()).DoubleLang;

            // Translated texts and files go under the program's folder (the default of the folder
            // picker, SelectFolderViewModel), created here, until the user picks another.
            foreach (var key in new[] { "TranslatePath", "ExportPath" })
            {
                if (string.IsNullOrEmpty(LocalClientService.GetDicStrsTableData(key)))
                {
                    LocalClientService.SetDicStrsTableData(key, Directory.CreateDirectory(Path.Combine(STSHelper.Root, "Files")).FullName);
                }
            }

            var users = GetLoginUsers();
            users.RemoveAll(u => u.Info == result.UserName);
            users.Insert(0, new LocalEventModel { Mode = "Login", Info = result.UserName, Status = "Successed", Time = DateTime.Now });
            STSHelper.SetRow(LoginUsersTable, "Users", users);
            return result;
        }

        /// <summary>
        /// The user names signed in here, the last one first (Info holds the name).
        /// </summary>
        public static List<LocalEventModel> GetLoginUsers()
        {
            return STSHelper.FindRecord<string, List<LocalEventModel>>(LoginUsersTable, (k, v) => k == "Users") ?? new List<LocalEventModel>();
        }
    }
}

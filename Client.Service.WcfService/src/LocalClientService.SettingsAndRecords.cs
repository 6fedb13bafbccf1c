using Client.Common;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Service.WcfService
{
    /// <summary>
    /// The client's local settings and records, kept in the local tables of STSHelper, and the
    /// shell calls that open files and folders.
    /// </summary>
    public partial class LocalClientService
    {
        private const string LocalEventsTable = "LocalEvents";

        /// <summary>
        /// The job this instance recorded last (RecordLocalEvent).
        /// </summary>
        private LocalEventModel _localEvent;

        private static string UserKey => CacheService.Current.User.UserName.ToLower();

        /// <summary>
        /// The local setting stored under key (table "DicStrs"), or defaultValue when none is.
        /// </summary>
        public static string GetDicStrsTableData(string key, string defaultValue = null)
        {
            return STSHelper.FindRecord<string, string>("DicStrs", (k, v) => k == key) ?? defaultValue;
        }

        public static bool SetDicStrsTableData(string key, string value)
        {
            return STSHelper.SetRow("DicStrs", key, value);
        }

        /// <summary>
        /// The first stored user configuration that matches (by lower-cased user name), or a new
        /// one with the defaults.
        /// </summary>
        public UserConfigurationVModel GetUserConfiguration(Func<string, UserConfiguration, bool> match)
        {
            return UserConfigurationMapper.MapEntityToVModel(STSHelper.FindRecord("UserConfigurations", match) ?? new UserConfiguration());
        }

        /// <summary>
        /// The languages GetUserFlags keeps: the stored "AllFlags" list (the server's languages
        /// for the user, which GetUserFlags stores), or every language (LanguageType) before it is
        /// stored, less those the edition leaves out.
        /// </summary>
        public Task<List<FlagInfo>> GetAllFlags()
        {
            return Task.Run(() => HandleSepicalFlags(CacheService.Current.DomainType,
                STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (k, v) => k == "AllFlags") ?? HandleSetAllFlags(new List<FlagInfo>(), false)));
        }

        /// <summary>
        /// Builds the flags of every language, keeping the given flag of a language where there is
        /// one; with isSave the list is stored as "AllFlags".
        /// </summary>
        public List<FlagInfo> HandleSetAllFlags(List<FlagInfo> flags, bool isSave)
        {
            var all = Enum.GetNames(typeof(Core.Model.LanguageType)).Select(code => flags.FirstOrDefault(f => f.LangCode == code) ?? NewFlag(code)).ToList();
            if (isSave)
            {
                STSHelper.SetRow("FlagInfos", "AllFlags", all);
            }
            return all;
        }

        private static FlagInfo NewFlag(string code)
        {
            return new FlagInfo
            {
                ImageUrlSmall = code.ToImagePath(ImagePathType.Small),
                ImageUrlChecked = code.ToImagePath(ImagePathType.Selected),
                ImageUrl = code.ToImagePath(ImagePathType.Normal),
                LangCode = code
            };
        }

        /// <summary>
        /// The label key of each menu tag that names a display language, under both the tag
        /// ("zhCN") and the culture name ("zh-CN").
        /// </summary>
        public static Dictionary<string, string> GetMenuTagToLabelDic()
        {
            var labels = new Dictionary<string, string>();
            foreach (var culture in new[] { "zh-CN", "ko-KR", "en-US", "th-TH" })
            {
                var tag = culture.Replace("-", "");
                labels[tag] = labels[culture] = "StringMenu_" + tag;
            }
            return labels;
        }

        /// <summary>
        /// The tags of the user's menus (table "MenuInfos"), less those the edition does not offer.
        /// </summary>
        public List<string> GetCurrentMenuTags()
        {
            var menus = STSHelper.FindRecord<string, List<MenuInfo>>("MenuInfos", (k, v) => k == UserKey) ?? new List<MenuInfo>();
            Enum.TryParse(CacheService.Current.DomainType, out Core.Model.DomainType domainType);
            return HandleSepicalMenus(domainType, menus).Select(t => t.Tag.ToString()).ToList();
        }

        /// <summary>
        /// Fetches the user's domains from the server and keeps them for GetDomains; null when the
        /// server cannot be reached.
        /// </summary>
        public async Task<List<Domain>> GetAllDomains()
        {
            var domains = await this.ExecuteRequestTask(ClientManager.Proxy.GetDomainsAsync(), "GetDomainsAsync");
            if (domains != null)
            {
                STSHelper.SetRow("Domains", UserKey, domains);
            }
            return domains;
        }

        /// <summary>
        /// The domains GetAllDomains kept, each followed by its sub-domains, as menu items whose ID
        /// and Tag are the domain's id.
        /// </summary>
        public Task<List<MenuInfoVModel>> GetDomains()
        {
            return Task.Run(() => (STSHelper.FindRecord<string, List<Domain>>("Domains", (k, v) => k == UserKey) ?? new List<Domain>())
                .SelectMany(d => new[] { d }.Concat(d.Domains ?? new List<Domain>()))
                .Select(d => new MenuInfoVModel { ID = (int)d.Id, Name = d.Content, Tag = d.Id }).ToList());
        }

        /// <summary>
        /// One item for each file type (Core.Model.FileType).
        /// </summary>
        public List<FileTypeVModel> GetFileTypeModels()
        {
            return Enum.GetNames(typeof(Core.Model.FileType)).Select(t => new FileTypeVModel { Name = t, FileType = t }).ToList();
        }

        /// <summary>
        /// The user's theme styles (table "ThemeColors"); when none is stored, the "Normal" style
        /// with the edition's own colour.
        /// </summary>
        public List<StyleToColorVModel> GetCurrentThemeColors(string userName, string domainType)
        {
            return STSHelper.FindRecord<string, List<StyleToColorVModel>>("ThemeColors", (k, v) => k == userName)
                ?? new List<StyleToColorVModel> { new StyleToColorVModel { Name = "Normal", IsChecked = true, ColorNames = { new PaletteModelVModel { Name = domainType } } } };
        }

        /// <summary>
        /// The given colours and the user's saved custom colours (table "CustomColors"): every name
        /// a new custom colour would replace.
        /// </summary>
        public Task<List<PaletteModelVModel>> GetCustomColorNames(string userName, List<PaletteModelVModel> colors)
        {
            return Task.Run(() =>
            {
                var saved = STSHelper.FindRecord<string, List<PaletteModelVModel>>("CustomColors", (k, v) => k == userName) ?? new List<PaletteModelVModel>();
                return colors.Concat(saved.Where(s => colors.All(c => c.Name != s.Name))).ToList();
            });
        }

        public Task<UserExtendInfo> GetAppointUserExtendInfos(string userName)
        {
            return Task.Run(() => STSHelper.FindRecord<string, UserExtendInfo>("UserExtendInfos", (k, v) => k == userName) ?? new UserExtendInfo());
        }

        public Task<bool> UpdateAppointUserDomainVersions(string userName, UserExtendInfo extendInfo)
        {
            return Task.Run(() => STSHelper.SetRow("UserExtendInfos", userName, extendInfo));
        }

        /// <summary>
        /// Records that a job (mode "Translate", "Export"...) on info started; SuccessedLocalEvent
        /// or CancelOrFailedLocalEvent on this instance records how it ended.
        /// </summary>
        public LocalEventModel RecordLocalEvent(string mode, string info)
        {
            _localEvent = new LocalEventModel { Id = Guid.NewGuid().ToString("N"), Mode = mode, Info = info, Status = "Started", Time = DateTime.Now };
            STSHelper.SetRow(LocalEventsTable, _localEvent.Id, _localEvent);
            return _localEvent;
        }

        public bool SuccessedLocalEvent(string target, string source = null, string mode = null)
        {
            return EndLocalEvent(mode, source, "Successed", target, null);
        }

        /// <param name="status">"Canceled" or "Failed".</param>
        public bool CancelOrFailedLocalEvent(string status, string mode, Exception exception)
        {
            return EndLocalEvent(mode, null, status, null, exception?.Message);
        }

        private bool EndLocalEvent(string mode, string source, string status, string target, string message)
        {
            var localEvent = _localEvent;
            if (localEvent == null || (mode != null && localEvent.Mode != mode) || (source != null && localEvent.Info != source))
            {
                return false;
            }
            localEvent.Status = status;
            localEvent.Target = target;
            localEvent.Message = message;
            return STSHelper.SetRow(LocalEventsTable, localEvent.Id, localEvent);
        }

        /// <summary>
        /// Called as the program exits: returns the table of this run's local events, which the
        /// caller deletes.
        /// </summary>
        public string HandleCloseCTCS()
        {
            return LocalEventsTable;
        }

        /// <summary>
        /// Opens the file, or with selected its folder with the file selected.
        /// </summary>
        public static void OpenTransletedFile(string path, bool selected = false)
        {
            if (selected)
            {
                Process.Start("explorer.exe", "/select,\"" + path + "\"");
            }
            else
            {
                Process.Start(path);
            }
        }

        public void OpenDirectoy(string path)
        {
            Process.Start(path);
        }

        /// <summary>
        /// Asks for a file to open; returns whether one was chosen, and its path.
        /// </summary>
        public (bool?, string) ShowOpenSampleDirectory(string filter)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = filter };
            var result = dialog.ShowDialog();
            return (result, dialog.FileName);
        }

        /// <summary>
        /// Opens the chat address of the "ChatAddress" app setting; failed runs when there is none
        /// or it cannot be opened.
        /// </summary>
        public void HandleChatAddress(Action failed)
        {
            var address = ConfigurationManager.AppSettings["ChatAddress"];
            try
            {
                Process.Start(address);
            }
            catch (Exception ex)
            {
                Log.Error("HandleChatAddress -> Failed", ex);
                failed?.Invoke();
            }
        }
    }
}

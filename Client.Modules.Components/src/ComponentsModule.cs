using Client.Common.Base;
using Client.Controls.Base;
using Client.Controls.Themes;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Prism.Modularity;

namespace Client.Modules.Components
{
    /// <summary>
    /// The module the bootstrapper adds. Its views are opened directly, so it registers nothing
    /// with the container: it starts the idle lock's watch and receives the messages that open
    /// the main window, change the theme colour and keep the user's configuration.
    /// </summary>
    public class ComponentsModule : IModule
    {
        public void Initialize()
        {
            LockAppHelper.MonitorIsLockApp();
            // true from the tray icon, or the page to show (ShowMainType).
            MessageReceiver.MessageReceive(null, "ShowMemoriesAndFiles", arg =>
            {
                if (arg is ShowMainType type)
                {
                    CacheService.Current.ShowMainType = type;
                }
                LocalHelper.LocalHelper.ShowMemoriesAndFiles();
            });
            // (style, colour name, custom): the colour is the palette shown.
            MessageReceiver.MessageReceive(null, "SetThemeColor", arg => PaletteManager.SetThemeColor((((string, string, bool))arg).Item2));
            MessageReceiver.MessageReceive(null, "UpdateUserConfigrations", arg => STSHelper.SetRow("UserConfigurations", CacheService.Current.User.UserName.ToLower(),
                arg as UserConfiguration ?? UserConfigurationMapper.MapVmodelToEntity((UserConfigurationVModel)arg)));
        }
    }
}

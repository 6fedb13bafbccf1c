using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using Client.Base.ModelBase;
using Client.Common.Base;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;

namespace Client.Wpf.Shell
{
    /// <summary>
    /// The program: reads the edition settings of App.config and the interface language, runs
    /// the Bootstrapper, which shows the login window, and receives the messages that lock and
    /// restart the program.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            CacheService.Current.IsOffVersion = Enum.TryParse(ConfigurationManager.AppSettings["OffType"], out OffType offType);
            CacheService.Current.OffType = offType;
            CacheService.Current.OffVersionLangCodes = (ConfigurationManager.AppSettings["OffVersionLangCodes"] ?? "zs,en").Split(',');
            LockHelper.LockInfo.LockTimeinMinutes = double.Parse(ConfigurationManager.AppSettings["LockTimeinMinutes"] ?? "0", CultureInfo.InvariantCulture);
            // The program's folder under the local application data (STSHelper.Root), as the
            // folder picker's default "<DomainPathUnique>Files" expects it.
            CacheService.Current.DomainPathUnique = Path.GetFileName(STSHelper.Root) + @"\";
            // The interface language the settings window keeps (the texts of LangHelper are English).
            CacheService.Current.SepicalLang = LocalClientService.GetDicStrsTableData("SepicalLang", "en-US");
            // The About window's web frame shows the server's own page.
            var server = new Uri(ClientManager.Configuration.ServerAddress);
            CacheService.CustomDomain = server.Host;
            CacheService.CustomPort = server.Port.ToString();

            new Bootstrapper().Run();

            // The lock hides the windows while it asks to log out or exit.
            MessageReceiver.MessageReceive(null, "TELBEZOLocked", arg =>
            {
                foreach (Window window in Windows)
                {
                    window.Hide();
                }
            });
            // Log out: the running translation and the main window stop, and the program starts
            // again at its login window.
            MessageReceiver.MessageReceive(null, "HandleRestart", arg =>
            {
                if (CacheService.Current.IsTranslating)
                {
                    MessageBase.Notify("RestartToStopTranslate");
                }
                MessageBase.Notify("Restart");
                Process.Start(ResourceAssembly.Location);
                // The tray icon's receiver of DisposeNotify ends the process; before sign-in,
                // when there is none, Shutdown does.
                MessageBase.Notify("DisposeNotify");
                Shutdown();
            });
        }
    }
}

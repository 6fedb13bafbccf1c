using System;
using System.Collections.Generic;
using System.Linq;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Controls.ViewModel;
using Client.MapModels;
using Client.Modules.Components.Views;
using Client.Service.StaticService;
using Client.Service.WcfService;
using static Client.Modules.Components.LocalHelper.LocalHelper;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The settings window (NewLocalSet): the tab shown, the interface language, the file
    /// translation mode, the theme colour (ThemeColorSettingsViewModel) and the background
    /// opacity, kept with the user's configuration.
    /// </summary>
    public class SettingsViewModel : ThemeColorSettingsViewModel
    {
        private LocalSetType _localSetType;
        private UserConfigurationVModel _userConfiguration;
        private bool _isCustomColor;

        public SettingsViewModel()
        {
            ChangeLanguageCommand = new RelayCommand(code =>
            {
                CacheService.Current.SepicalLang = (string)code;
                LocalClientService.SetDicStrsTableData("SepicalLang", (string)code);
                MessageBase.Notify("UpdateLangMenusMF");
            });
            TranslateFolder = new SelectFolderViewModel
            {
                FolderPath = LocalClientService.GetDicStrsTableData("TranslatePath"),
                ChangePathCommand = new RelayCommand(path => LocalClientService.SetDicStrsTableData("TranslatePath", System.IO.Directory.CreateDirectory((string)path).FullName)),
            };
            ShowThemeColorSettingsCommand = new RelayCommand(() =>
            {
                RequestViewHelper.ShowView(new ShowViewModel { ViewType = ViewType.SizeableView, DataContext = this, WindowTitle = LangHelper.Language.StringMsg_Tip },
                    new ThemeColorSettings(), null, null);
            });
        }

        public LocalSetType LocalSetType
        {
            get => _localSetType;
            set => SetProperty(ref _localSetType, value);
        }

        public UserConfigurationVModel UserConfiguration
        {
            get => _userConfiguration;
            set => SetProperty(ref _userConfiguration, value);
        }

        /// <summary>
        /// Whether the custom colour is being edited.
        /// </summary>
        public bool IsCustomColor
        {
            get => _isCustomColor;
            set => SetProperty(ref _isCustomColor, value);
        }

        /// <summary>
        /// The interface languages, the current one checked.
        /// </summary>
        public List<MenuInfoVModel> Languages => LocalClientService.GetMenuTagToLabelDic().Where(l => l.Key.Contains("-"))
            .Select(l => new MenuInfoVModel { Tag = l.Key, Name = l.Value.ToAllMatchLangString(), IsChecked = l.Key == CacheService.Current.SepicalLang }).ToList();

        /// <summary>
        /// Sets the interface language (a culture name), kept under the local key "SepicalLang".
        /// </summary>
        public RelayCommand ChangeLanguageCommand { get; }

        /// <summary>
        /// The folder translated texts and documents go to, kept under the local key
        /// "TranslatePath" and created when it is set.
        /// </summary>
        public SelectFolderViewModel TranslateFolder { get; }

        /// <summary>
        /// Opens ThemeColorSettings to save the colour tried under a name.
        /// </summary>
        public RelayCommand ShowThemeColorSettingsCommand { get; }

        public FileTranslateMode FileTranslateMode
        {
            get => Enum.TryParse(LocalClientService.GetDicStrsTableData("FileTranslateMode"), out FileTranslateMode mode) ? mode : FileTranslateMode.Basic;
            set
            {
                LocalClientService.SetDicStrsTableData("FileTranslateMode", value.ToString());
                MessageBase.Notify("FileTranslateModeChanged");
            }
        }

        public override void LoadedAction()
        {
            base.LoadedAction();
            UserConfiguration = LocalClientService.GetUserConfiguration((name, config) => name == CacheService.Current.User.UserName.ToLower());
        }
    }
}

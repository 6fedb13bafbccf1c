using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Themes;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The user's theme colours: those of the user's theme and the custom colours saved under a
    /// name (table "CustomColors"). The colour chosen is shown at once and kept under the local
    /// key "ThemeColor"; ResetAllColorCommand shows the kept one again, undoing a colour only tried.
    /// </summary>
    public class ThemeColorSettingsViewModel : ViewModelBase
    {
        private ObservableCollection<PaletteModelVModel> _themeColors;
        private PaletteModelVModel _themeColor;
        private string _customColor;

        public ThemeColorSettingsViewModel()
        {
            ResetAllColorCommand = new RelayCommand(() => ShowColor(SavedColor()));
            AddCustomColorCommand = new RelayCommand(name =>
            {
                var color = new PaletteModelVModel { Name = (string)name, Color = CustomColor ?? MainColor().ToString() };
                STSHelper.SetRow("CustomColors", UserName, CustomColors().Where(c => c.Name != color.Name).Concat(new[] { color }).ToList());
                LoadColors();
                ThemeColor = ThemeColors.First(c => c.Name == color.Name);
            });
        }

        public LocalClientService LocalClientService { get; } = new LocalClientService();

        public RelayCommand ResetAllColorCommand { get; }

        /// <summary>
        /// Saves the colour tried (CustomColor, else the one shown) under the name given, in place
        /// of a colour of that name, and chooses it.
        /// </summary>
        public RelayCommand AddCustomColorCommand { get; }

        public ObservableCollection<PaletteModelVModel> ThemeColors
        {
            get => _themeColors;
            set => SetProperty(ref _themeColors, value);
        }

        public PaletteModelVModel ThemeColor
        {
            get => _themeColor;
            set
            {
                if (SetProperty(ref _themeColor, value) && value != null)
                {
                    ShowColor(value);
                    LocalClientService.SetDicStrsTableData("ThemeColor", value.Name);
                }
            }
        }

        /// <summary>
        /// A main colour being tried, shown at once; text that is no colour throws and is not kept.
        /// </summary>
        public string CustomColor
        {
            get => _customColor;
            set
            {
                SetMainColor(value);
                SetProperty(ref _customColor, value);
            }
        }

        public override void LoadedAction()
        {
            base.LoadedAction();
            LoadColors();
            _themeColor = SavedColor();
            RaisePropertyChanged(nameof(ThemeColor));
        }

        private static string UserName => CacheService.Current.User.UserName.ToLower();

        private static List<PaletteModelVModel> CustomColors()
        {
            return STSHelper.FindRecord<string, List<PaletteModelVModel>>("CustomColors", (k, v) => k == UserName) ?? new List<PaletteModelVModel>();
        }

        private void LoadColors()
        {
            var customs = CustomColors();
            var theme = LocalClientService.GetCurrentThemeColors(UserName, CacheService.Current.DomainType).First(t => t.IsChecked);
            ThemeColors = new ObservableCollection<PaletteModelVModel>(theme.ColorNames.Where(c => customs.All(s => s.Name != c.Name)).Concat(customs));
        }

        /// <summary>
        /// The kept colour, else the first (the edition's own).
        /// </summary>
        private PaletteModelVModel SavedColor()
        {
            var name = LocalClientService.GetDicStrsTableData("ThemeColor");
            return ThemeColors.FirstOrDefault(c => c.Name == name) ?? ThemeColors.First();
        }

        private static void ShowColor(PaletteModelVModel color)
        {
            PaletteManager.SetThemeColor(color.Color == null ? color.Name : "Normal");
            if (color.Color != null)
            {
                SetMainColor(color.Color);
            }
        }

        /// <summary>
        /// The palette shown: the first dictionary merged into GenericV2.xaml.
        /// </summary>
        private static ResourceDictionary Palette => Application.Current.Resources.MergedDictionaries[0].MergedDictionaries[0];

        private static void SetMainColor(string color)
        {
            Palette["ESMainColor"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
        }

        private static Color MainColor()
        {
            return ((SolidColorBrush)Palette["ESMainColor"]).Color;
        }
    }
}

/*
 * Hides or disables parts of the settings view when they load, based on flags in
 * CacheService.Current. When a special language is set, one radio button is collapsed and another
 * is shown but disabled. The panel is collapsed when the domain type is Mobile.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
using Prism.Events;
using Microsoft.Win32;
namespace Client.Modules.Components.Views
{
    /// <summary>
    /// BasicSet.xaml 的交互逻辑
    /// </summary>
    public partial class BasicSet : UserControl
    {
        public BasicSet()
        {
            InitializeComponent();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void RadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            var item = sender as RadioButton;
            // Both the flag and a non-empty language string are needed; if either is missing, the
            // button keeps its XAML visibility.
            if (CacheService.Current.IsSepicalLang && !string.IsNullOrEmpty(CacheService.Current.SepicalLang))
            {
                item.Visibility = Visibility.Collapsed;
            }
        }

        private void RadioButton_Loaded_1(object sender, RoutedEventArgs e)
        {
            var item = sender as RadioButton;
            if (CacheService.Current.IsSepicalLang && !string.IsNullOrEmpty(CacheService.Current.SepicalLang))
            {
                // The button is forced visible even if the XAML hid it, but it is disabled so the
                // special language cannot be changed from here.
                item.Visibility = Visibility.Visible;
                item.IsEnabled = false;
            }
        }

        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // DomainType is held as a string, so it is compared with the enum member's name; a
            // value differing only in case would not match.
            if (CacheService.Current.DomainType == Core.Model.DomainType.Mobile.ToString())
            {
                (sender as Panel).Visibility = Visibility.Collapsed;
            }
        }
    }
}

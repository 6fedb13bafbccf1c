/*
 * Switches a logo control between two visual forms, the PGrid element and the gpath element, based
 * on the IsCN and CulName properties. A foreign-version flag read from the cache service overrides
 * both and shows PGrid. For any culture other than en-US, gpath is shown and yytpath takes the
 * Geometry resource keyed by that culture name. Both properties drive the same two elements, so
 * whichever changes last decides what is visible, and gpath_Loaded reapplies the CulName rule when
 * gpath loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// logo.xaml 的交互逻辑
    /// </summary>
    public partial class Logo : UserControl
    {
        public Logo()
        {
            InitializeComponent();
        }
        public static readonly DependencyProperty IsCNProperty =
            DependencyProperty.Register("IsCN", typeof(bool), typeof(Logo),
                new PropertyMetadata(true, (sender, e) =>
                {
                    var logo = sender as Logo;
                    // The flag is checked first so that, while it is set, neither property can
                    // bring gpath into view.
                    if (Service.StaticService.CacheService.Current.IsForeignVersion)
                    {
                        logo.PGrid.Visibility = Visibility.Visible;
                        logo.gpath.Visibility = Visibility.Collapsed;
                        return;
                    }
                    // NewValue is a boxed bool, so its text is True or False and parses back:
                    // false shows PGrid, true shows gpath.
                    if (!bool.Parse(e.NewValue.ToString()))
                    {
                        logo.PGrid.Visibility = Visibility.Visible;
                        logo.gpath.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        logo.PGrid.Visibility = Visibility.Collapsed;
                        logo.gpath.Visibility = Visibility.Visible;
                    }
                })
            );

        public static readonly DependencyProperty CulNameProperty =
            DependencyProperty.Register("CulName", typeof(string), typeof(Logo),
                new PropertyMetadata("zh-CN", (sender, e) =>
                {
                    var logo = sender as Logo;
                    if (Service.StaticService.CacheService.Current.IsForeignVersion)
                    {
                        logo.PGrid.Visibility = Visibility.Visible;
                        logo.gpath.Visibility = Visibility.Collapsed;
                        return;
                    }
                    // CulName must not be null, since ToString is called on the new value. Any
                    // culture other than en-US, such as zh-CN, shows gpath; a key with no Geometry
                    // resource leaves yytpath's previous Data in place.
                    if (e.NewValue.ToString() != "en-US")
                    {
                        logo.PGrid.Visibility = Visibility.Collapsed;
                        logo.gpath.Visibility = Visibility.Visible;
                        if (logo.Resources[e.NewValue.ToString()] is Geometry)
                        {
                            logo.yytpath.Data = logo.Resources[e.NewValue.ToString()] as Geometry;
                        }
                    }
                    else
                    {
                        logo.PGrid.Visibility = Visibility.Visible;
                        logo.gpath.Visibility = Visibility.Collapsed;
                    }

                }));

        public bool IsCN
        {
            get { return (bool)GetValue(IsCNProperty); }
            set { SetValue(IsCNProperty, value); }
        }

        public string CulName
        {
            get { return (string)GetValue(CulNameProperty); }
            set { SetValue(CulNameProperty, value); }
        }

        /// <summary>
        /// Change callbacks do not run for the default CulName of zh-CN, so this handler sets the
        /// initial visibility and path data from CulName when gpath loads. IsCN plays no part here.
        /// </summary>
        private void gpath_Loaded(object sender, RoutedEventArgs e)
        {
            if (Service.StaticService.CacheService.Current.IsForeignVersion)
            {
                PGrid.Visibility = Visibility.Visible;
                gpath.Visibility = Visibility.Collapsed;
                return;
            }

            if (CulName != "en-US")
            {
                PGrid.Visibility = Visibility.Collapsed;
                gpath.Visibility = Visibility.Visible;
                if (Resources[CulName] is Geometry)
                {
                    yytpath.Data = Resources[CulName] as Geometry;
                }
            }
            else
            {
                PGrid.Visibility = Visibility.Visible;
                gpath.Visibility = Visibility.Collapsed;
            }
        }

    }
}

/*
 * Plays a logo's animations through three boolean properties used as one-shot triggers. Setting
 * IsInit, IsLoading or IsCompleted to true starts or stops named storyboards from Resources, and
 * each callback then resets its own property to false. The reset is needed because WPF fires a
 * change callback only on a real change, so without it a second true would do nothing. IsInit also
 * clears IsCompleted and IsLoading.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// ConverterLogo.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterLogo : UserControl
    {
        public ConverterLogo()
        {
            InitializeComponent();
        }

        #region PropertyDefine

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register("IsLoading", typeof(bool), typeof(ConverterLogo), new PropertyMetadata(false, (s, e) => {
                if (s is ConverterLogo view && e.NewValue is bool is_loading && is_loading == true)
                {
                    // The IsInit callback sets IsInit back to false, so IsInit usually reads false
                    // here and waitforconvert is begun as controllable alongside loadingfiles.
                    // Being controllable is what lets IsCompleted stop them later.
                    if(!view.IsInit)
                        (view.Resources["waitforconvert"] as System.Windows.Media.Animation.Storyboard).Begin(view,true);
                    (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Begin(view, true);
                    // Setting false re-enters this callback with false, which the true check
                    // ignores.
                    view.IsLoading = false;
                }
            }));
        
        public bool IsCompleted
        {
            get { return (bool)GetValue(IsCompletedProperty); }
            set { SetValue(IsCompletedProperty, value); }
        }

        public static readonly DependencyProperty IsCompletedProperty =
            DependencyProperty.Register("IsCompleted", typeof(bool), typeof(ConverterLogo), new PropertyMetadata(false, (s, e) => {
                if (s is ConverterLogo view && e.NewValue is bool is_completed && is_completed == true)
                {
                    (view.Resources["hidepage"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                    (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                    (view.Resources["waitforconvert"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                    view.IsCompleted = false;
                }
            }));

        public bool IsInit
        {
            get { return (bool)GetValue(IsInitProperty); }
            set { SetValue(IsInitProperty, value); }
        }

        public static readonly DependencyProperty IsInitProperty =
            DependencyProperty.Register("IsInit", typeof(bool), typeof(ConverterLogo), new PropertyMetadata(false, (s, e) => {
                if (s is ConverterLogo view && e.NewValue is bool is_init)
                {
                    // This line runs on every change of IsInit, true or false. The reset to false
                    // below therefore also passes through here and clears IsCompleted again.
                    view.IsCompleted = false;
                    if (is_init == true)
                    {
                        (view.Resources["showpage"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                        (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                        (view.Resources["waitforconvert"] as System.Windows.Media.Animation.Storyboard).Begin(view,true);
                        view.IsInit = false;
                        // Example: setting IsInit to true plays showpage and waitforconvert and
                        // stops loadingfiles. IsInit and IsLoading are then both false, so all
                        // triggers are ready for the next true.
                        view.IsLoading = false;
                    }

                }
            }));

        #endregion PropertyDefine
    }
}

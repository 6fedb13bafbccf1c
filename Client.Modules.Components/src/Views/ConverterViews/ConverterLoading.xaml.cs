/*
 * A loading overlay whose LoadingType property drives all of its behaviour. Each change of that
 * property starts or stops named storyboards from the control's Resources and adjusts visibility
 * and the opacity of the back element. The constructor moves the property from its default of None
 * to Init, so the show animations run as soon as the control is built. A storyboard completion
 * handler collapses the control, and a later Loading change brings it back by replaying the Init
 * animations first.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// ConverterLoading.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterLoading : UserControl
    {
        public ConverterLoading()
        {
            InitializeComponent();
            // Because the registered default is None, this assignment is a real change. It fires
            // the property-changed callback and starts the Init animations.
            LoadingType = LoadingType.Init;
        }

        private void ConverterLoading_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public LoadingType LoadingType
        {
            get { return (LoadingType)GetValue(LoadingTypeProperty); }
            set { SetValue(LoadingTypeProperty, value); }
        }

        /// <summary>
        /// WPF runs this callback only when the value actually changes, so setting the same
        /// LoadingType twice does not replay its animations. Every Resources key used here must
        /// exist, because each cast result is used without a null check.
        /// </summary>
        public static readonly DependencyProperty LoadingTypeProperty =
            DependencyProperty.Register("LoadingType", typeof(LoadingType), typeof(ConverterLoading), new PropertyMetadata(LoadingType.None, (S, E) => {
                if (S is ConverterLoading view && E.NewValue is LoadingType type)
                {
                    switch (type)
                    {
                        case LoadingType.Init:
                            view.Visibility = Visibility.Visible;
                            view.back.Opacity = 1;
                            (view.Resources["showpage"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                            (view.Resources["waitforconvert"] as System.Windows.Media.Animation.Storyboard).Begin(view, true);
                            (view.Resources["ShowBtns"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                            (view.Resources["ShowDes"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                            (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                            break;
                        case LoadingType.Loading:
                            // If the completion handler has already collapsed the view, a Loading
                            // change first replays the same show sequence as Init. The overlay
                            // then reappears before the files animation starts.
                            if(view.Visibility == Visibility.Collapsed)
                            {
                                view.Visibility = Visibility.Visible;
                                (view.Resources["showpage"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                                (view.Resources["waitforconvert"] as System.Windows.Media.Animation.Storyboard).Begin(view, true);
                                (view.Resources["ShowBtns"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                                (view.Resources["ShowDes"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                                (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                            }
                            // FilesControl must be set before this case runs, because HasItems is
                            // read directly. When items are present the backdrop dims to 0.35 and
                            // stays there until an Init sets it back to 1.
                            if (view.FilesControl.HasItems)
                                view.back.Opacity = 0.35;
                            (view.Resources["HideBtns"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                            (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Begin(view, true);
                            break;
                        // Completed plays hidepage and stops both looping storyboards. The control
                        // stays visible until the completion handler collapses it.
                        case LoadingType.Completed:
                            (view.Resources["hidepage"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                            (view.Resources["loadingfiles"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                            (view.Resources["waitforconvert"] as System.Windows.Media.Animation.Storyboard).Stop(view);
                            (view.Resources["HideDes"] as System.Windows.Media.Animation.Storyboard).Begin(view);
                            break;
                        default:
                            break;
                    }
                }
            }));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(ConverterLoading), new PropertyMetadata("将Office文档、JPG转为PDF文档"));

        public string ButtonContent
        {
            get { return (string)GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(string), typeof(ConverterLoading), new PropertyMetadata("Convert"));

        public ItemsControl FilesControl
        {
            get { return (ItemsControl)GetValue(FilesControlProperty); }
            set { SetValue(FilesControlProperty, value); }
        }

        public static readonly DependencyProperty FilesControlProperty =
            DependencyProperty.Register("FilesControl", typeof(ItemsControl), typeof(ConverterLoading), new PropertyMetadata(null));



        private void Storyboard_Completed(object sender, System.EventArgs e)
        {
            // Collapsed is the state the Loading case checks when deciding whether to replay the
            // show animations.
            Visibility = Visibility.Collapsed;
        }

        private void Storyboard_Completed_1(object sender, System.EventArgs e)
        {
        }
    }
}

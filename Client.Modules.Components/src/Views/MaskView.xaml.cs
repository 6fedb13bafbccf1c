/*
 * Overlay user control that exposes Message, Percent and BackColor (default black brush) as
 * dependency properties for its XAML to bind to. It runs the "RunCircle" storyboard from its
 * resources only while shown: becoming visible starts it and becoming hidden stops it.
 */
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Client.Common;


namespace Client.Modules.Components.Views
{
    /// <summary>
    /// MaskView.xaml 的交互逻辑
    /// </summary>
    public partial class MaskView : UserControl
    {
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string),
           typeof(MaskView), new PropertyMetadata(null));
        public string Message { get { return (string)GetValue(MessageProperty); } set { SetValue(MessageProperty, value); } }

        /// <summary>
        /// The default must be the double 0.0; an int 0 would not match the registered double type.
        /// </summary>
        public static readonly DependencyProperty PercentProperty = DependencyProperty.Register("Percent", typeof(double),
           typeof(MaskView), new PropertyMetadata(0.0));

        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor", typeof(SolidColorBrush),
          typeof(MaskView), new PropertyMetadata(Brushes.Black));
        public MaskView()
        {
            InitializeComponent();
            IsVisibleChanged += MaskView_IsVisibleChanged;
        }

        private void MaskView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The storyboard is looked up by key on every visibility change, so the XAML must
            // define "RunCircle" in this control's resources.
            Storyboard storyboard = Resources["RunCircle"] as Storyboard;
            // Begin is called with isControllable true, which is what lets the later Stop(this)
            // halt it.
            if (bool.Parse(e.NewValue.ToString()))
                storyboard.Begin(this, true);
            else
                storyboard.Stop(this);
        }

        public double Percent
        {
            get { return (double)GetValue(PercentProperty); }
            set { SetValue(PercentProperty, value); }
        }

        public SolidColorBrush BackColor
        {
            get { return (SolidColorBrush)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

    }
}

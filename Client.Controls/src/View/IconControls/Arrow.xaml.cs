/*
 * Grid-based arrow icon that loads its markup through InitializeComponent and exposes a Color
 * brush as a dependency property, white by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// Arrow.xaml 的交互逻辑
    /// </summary>
    public partial class Arrow : Grid
    {

        /// <summary>
        /// 背景色
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Brush), typeof(Arrow), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// 背景色
        /// </summary>
        public Brush Color
        {
            // Get and set go through the dependency property system, so bindings and styles on
            // Color see the same value; no change callback is registered.
            get { return (Brush)this.GetValue(ColorProperty); }
            set { this.SetValue(ColorProperty, value); }
        }

        public Arrow()
        {
            InitializeComponent();
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// MyMemory.xaml 的交互逻辑
    /// </summary>
    public partial class MyMemory : Grid
    {
        public MyMemory()
        {
            InitializeComponent();
        }
        /// <summary>
        /// CLR wrapper only; bindings set ShowProperty directly and skip this setter.
        /// </summary>
        public bool Show
        {
            get { return (bool)GetValue(ShowProperty); }
            set { SetValue(ShowProperty, value); }
        }
        // Using a DependencyProperty as the backing store for Show.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowProperty =
            DependencyProperty.Register("Show", typeof(bool), typeof(MyMemory), new PropertyMetadata(false));
    }
}

using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// HistoryFile.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryFile : Border
    {
        public HistoryFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain CLR wrapper; bindings and styles go through ShowProperty directly, so keep any
        /// extra logic out of here.
        /// </summary>
        public bool Show
        {
            get { return (bool)GetValue(ShowProperty); }
            set { SetValue(ShowProperty, value); }
        }
        // Using a DependencyProperty as the backing store for Show.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowProperty =
            DependencyProperty.Register("Show", typeof(bool), typeof(HistoryFile), new PropertyMetadata(false));
    }
}

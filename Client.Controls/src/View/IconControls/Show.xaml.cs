/*
 * Grid-based icon whose visual content is defined entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
	/// <summary>
    /// 查看图标
    /// </summary>
    public partial class Show : Grid {
        public Show() {
            InitializeComponent();
        }
    }
}

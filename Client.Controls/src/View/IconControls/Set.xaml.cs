/*
 * Grid-based icon whose visual content is defined entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
	/// <summary>
    /// 设置图标
    /// </summary>
    public partial class Set : Grid {
        public Set() {
            InitializeComponent();
        }
    }
}

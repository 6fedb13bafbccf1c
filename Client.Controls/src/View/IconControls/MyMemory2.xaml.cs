/*
 * Border-based memory icon whose code only loads its XAML content.
 */
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// MyMemory2.xaml 的交互逻辑
    /// </summary>
    public partial class MyMemory2 : Border
    {
        public MyMemory2()
        {
            InitializeComponent();
        }


    }
}

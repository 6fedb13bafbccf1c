using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// 菜单里的语言设置 icon
    /// LangSetting.xaml 的交互逻辑
    /// </summary>
    public partial class LangSetting : Grid
    {
        /// <summary>
        /// Language setting icon for the menu; the markup defines the whole icon.
        /// </summary>
        public LangSetting()
        {
            InitializeComponent();
        }
    }
}

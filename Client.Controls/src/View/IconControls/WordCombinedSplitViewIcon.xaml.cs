/*
 * Border icon that recolours its two paths with application resource brushes. In the normal scheme
 * both paths are filled with the main colour and the second is outlined in the white text colour;
 * the inverse scheme swaps the two brushes. Mouse-over also dims the icon slightly.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// WordCombinedSplitViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class WordCombinedSplitViewIcon : Border, IInverseColor
    {
        public WordCombinedSplitViewIcon()
        {
            InitializeComponent();
        }

        public SolidColorBrush InverseBrush
        {
            get
            {
                return Application.Current.Resources["ESWhiteText"] as SolidColorBrush;
            }
        }

        public SolidColorBrush NormalBrush
        {
            get
            {
                return Application.Current.Resources["ESMainColor"] as SolidColorBrush;
            }
        }

        /// <summary>
        /// MouseOver gives opacity 0.85, and any other mouse type restores it to 1.
        /// </summary>
        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;
            // The inverse scheme applies when either the caller's flag or the attached
            // IsInverseColor value on this icon is true. path2 is always stroked with the brush
            // opposite to its fill.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                path1.Fill = InverseBrush;
                path1.Stroke = InverseBrush;
                path2.Fill = InverseBrush;
                path2.Stroke = NormalBrush;
            }
            else
            {
                path1.Fill = NormalBrush;
                path1.Stroke = NormalBrush;
                path2.Fill = NormalBrush;
                path2.Stroke = InverseBrush;
            }
        }
    }
}

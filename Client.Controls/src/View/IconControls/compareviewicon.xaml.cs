/*
 * Border-based icon that implements IInverseColor. Callers pass an inverse flag and a mouse state,
 * and InverseColor sets the opacity and then swaps two application brushes across the frame br1
 * and paths path1, path2 and path3. The attached IsInverseColor flag can force the inverse scheme
 * on its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// CompareViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class CompareViewIcon : Border, IInverseColor
    {
        public CompareViewIcon()
        {
            InitializeComponent();
        }

        #region inverse
        /// <summary>
        /// Both brushes are looked up in application resources each time they are read; because of
        /// the as cast, a missing key or a brush that is not a SolidColorBrush yields null.
        /// </summary>
        public SolidColorBrush InverseBrush => Application.Current.Resources["ESWhiteText"] as SolidColorBrush;
        public SolidColorBrush NormalBrush => Application.Current.Resources["ESMainColor"] as SolidColorBrush;
        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {

            // Mouse-over dims the icon to 0.85 opacity; every other mouse state restores 1.
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;

            // The attached IsInverseColor flag turns on the inverse scheme even when isinverse is
            // false.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                // In the inverse scheme the frame and path3 take the inverse brush while path1 and
                // path2 take the normal brush, so those two still contrast with the frame.
                br1.Background = InverseBrush;
                br1.BorderBrush = InverseBrush;
                path3.Stroke = InverseBrush;
                path3.Fill = InverseBrush;
                path1.Stroke = NormalBrush;
                path1.Fill = NormalBrush;
                path2.Stroke = NormalBrush;
                path2.Fill = NormalBrush;
            }
            else
            {
                // The normal scheme gives each element the other brush from the one it gets in the
                // inverse branch.
                br1.Background = NormalBrush;
                br1.BorderBrush = NormalBrush;
                path3.Stroke = NormalBrush;
                path3.Fill = NormalBrush;
                path1.Stroke = InverseBrush;
                path1.Fill = InverseBrush;
                path2.Stroke = InverseBrush;
                path2.Fill = InverseBrush;
            }
        }

        #endregion

    }
}

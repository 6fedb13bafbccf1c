/*
 * Border-based icon implementing IInverseColor that recolours path1, path2, path3 and ell1 between
 * two application brushes. The caller's flag or the attached IsInverseColor flag picks the scheme,
 * and the mouse state sets the opacity.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// EditableToNotViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class EditableToNotViewIcon : Border, IInverseColor
    {
        public EditableToNotViewIcon()
        {
            InitializeComponent();
        }

        #region inverse
        public SolidColorBrush InverseBrush => Application.Current.Resources["ESWhiteText"] as SolidColorBrush;
        public SolidColorBrush NormalBrush => Application.Current.Resources["ESMainColor"] as SolidColorBrush;
        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {

            // Mouse-over gives 0.85 opacity and any other state gives 1.
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;

            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                // path2's fill always takes the opposite brush to every other setting in the
                // branch: normal in the inverse scheme and inverse in the normal one. This keeps
                // its interior in contrast with its own stroke.
                path2.Fill = NormalBrush;
                path1.Stroke = InverseBrush;
                path1.Fill = InverseBrush;
                path2.Stroke = InverseBrush;
                ell1.Fill = InverseBrush;
                path3.Fill = InverseBrush;
                path3.Stroke = InverseBrush;
            }
            else
            {
                // The normal scheme swaps each brush used in the inverse branch.
                path2.Fill = InverseBrush;
                path1.Stroke = NormalBrush;
                path1.Fill = NormalBrush;
                path2.Stroke = NormalBrush;
                ell1.Fill = NormalBrush;
                path3.Fill = NormalBrush;
                path3.Stroke = NormalBrush;
            }
        }

        #endregion

    }
}

/*
 * A Border-based icon whose stroke path, inner border, ellipse and rectangle are recolored between
 * two application brushes through IInverseColor.InverseColor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// PdfCryptoViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class PdfCryptoViewIcon : Border,IInverseColor
    {
        public PdfCryptoViewIcon()
        {
            InitializeComponent();
        }

        public SolidColorBrush InverseBrush
        {
            get { return Application.Current.Resources["ESWhiteText"] as SolidColorBrush; }
        }

        public SolidColorBrush NormalBrush
        {
            get { return Application.Current.Resources["ESMainColor"] as SolidColorBrush; }
        }

        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;
            // In the inverted state path1 and br1 take InverseBrush while ell1 and rect1 take
            // NormalBrush. So path1's stroke always matches br1's background, and the ellipse and
            // rectangle always take the contrasting brush.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                path1.Stroke = InverseBrush;
                br1.Background = InverseBrush;
                ell1.Fill = NormalBrush;
                rect1.Fill = NormalBrush;
            }
            else
            {
                path1.Stroke = NormalBrush;
                br1.Background = NormalBrush;
                ell1.Fill = InverseBrush;
                rect1.Fill = InverseBrush;
            }
        }
    }
}

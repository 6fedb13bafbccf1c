/*
 * A Border-based icon that recolors its inner parts br1, br2 and path1 between two application
 * brushes when an IInverseColor caller invokes InverseColor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// PdfConvertViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class PdfConvertViewIcon : Border,IInverseColor
    {
        public PdfConvertViewIcon()
        {
            InitializeComponent();
        }

        public SolidColorBrush InverseBrush
        {
            // The brush is read from Application.Current.Resources on each call, so a replaced
            // resource entry is used on the next InverseColor; the as-cast gives null for anything
            // that is not a SolidColorBrush.
            get { return Application.Current.Resources["ESWhiteText"] as SolidColorBrush; }
        }

        public SolidColorBrush NormalBrush
        {
            get { return Application.Current.Resources["ESMainColor"] as SolidColorBrush; }
        }

        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;
            // br2 always gets the same brush as br1's background, while br1's border and path1's
            // fill get the opposite brush.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                br1.Background = InverseBrush;
                br1.BorderBrush = NormalBrush;
                br2.Background = InverseBrush;
                path1.Fill = NormalBrush;
            }
            else
            {
                br1.Background = NormalBrush;
                br1.BorderBrush = InverseBrush;
                br2.Background = NormalBrush;
                path1.Fill = InverseBrush;
            }
        }
    }
}

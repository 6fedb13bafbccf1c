/*
 * A Border-based icon that recolors its own background and border between two application brushes
 * when an IInverseColor caller invokes InverseColor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// PdfCombinedSplitViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class PdfCombinedSplitViewIcon : Border,IInverseColor
    {
        public PdfCombinedSplitViewIcon()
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
            // Mouse-over lowers opacity to 0.85; any other ItemMouseType restores full opacity of
            // 1.
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;
            // Either the caller's flag or the IsInverseColor attached property on this icon
            // selects the inverted pair, in which background and border swap brushes.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                Background = InverseBrush;
                BorderBrush = NormalBrush;
            }
            else
            {
                Background = NormalBrush;
                BorderBrush = InverseBrush;
            }
        }
    }
}

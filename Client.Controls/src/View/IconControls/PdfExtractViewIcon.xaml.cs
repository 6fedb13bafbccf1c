/*
 * A Grid-based icon that recolors two outlined paths, an arrow and two rectangles between two
 * application brushes when an IInverseColor caller invokes InverseColor, and dims to 0.85 opacity
 * on mouse-over.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// PdfExtractViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class PdfExtractViewIcon : Grid,IInverseColor
    {
        public PdfExtractViewIcon()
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
            // When inverted, the path outlines and the arrow use NormalBrush while the path fills
            // and both rectangles use InverseBrush. The else branch swaps every pair and sets the
            // same eight properties, so no element keeps a color from an earlier call.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                path1.Stroke = NormalBrush;
                path1.Fill = InverseBrush;
                path2.Stroke = NormalBrush;
                path2.Fill = InverseBrush;
                arrow1.Fill = NormalBrush;
                arrow1.Stroke = NormalBrush;
                rect1.Fill = InverseBrush;
                rect2.Fill = InverseBrush;
            }
            else
            {
                path1.Stroke = InverseBrush;
                path2.Stroke = InverseBrush;
                arrow1.Fill = InverseBrush;
                arrow1.Stroke = InverseBrush;
                path1.Fill = NormalBrush;
                path2.Fill = NormalBrush;
                rect1.Fill = NormalBrush;
                rect2.Fill = NormalBrush;
            }
        }
    }
}

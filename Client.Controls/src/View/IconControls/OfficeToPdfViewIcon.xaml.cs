/*
 * A Border-based icon that swaps between two application resource brushes when an IInverseColor
 * caller invokes InverseColor, and dims slightly on mouse-over.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// OfficeToPdfViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class OfficeToPdfViewIcon : Border,IInverseColor
    {
        public OfficeToPdfViewIcon()
        {
            InitializeComponent();
        }

        public SolidColorBrush InverseBrush
        {
            // The brush is looked up on every access; the as-cast yields null when the resource is
            // missing or is not a SolidColorBrush.
            get { return Application.Current.Resources["ESWhiteText"] as SolidColorBrush; }
        }

        public SolidColorBrush NormalBrush
        {
            get { return Application.Current.Resources["ESMainColor"] as SolidColorBrush; }
        }

        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;
            // Inversion applies when the caller asks for it or when the IsInverseColor attached
            // property is set on this icon; either one is enough. Both branches set the same five
            // properties, with background and paths trading InverseBrush and NormalBrush.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                Background = InverseBrush;
                path1.Stroke = NormalBrush;
                path1.Fill=NormalBrush;
                path2.Stroke = NormalBrush;
                path2.Fill = NormalBrush;
            }
            else
            {
                Background = NormalBrush;
                path1.Stroke = InverseBrush;
                path1.Fill = InverseBrush;
                path2.Stroke = InverseBrush;
                path2.Fill = InverseBrush;
            }
        }
    }
}

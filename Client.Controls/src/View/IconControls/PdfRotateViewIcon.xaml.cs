/*
 * A bordered icon that swaps two theme brushes between its background and its border when
 * inverted, and dims slightly on hover. IconChnageColorAttched calls InverseColor when either
 * attached property changes. The brushes are looked up in the application resources on every
 * access.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls {
  /// <summary>
    /// PdfRotateViewIcon.xaml 的交互逻辑
    /// </summary>
    public partial class PdfRotateViewIcon : Border, IInverseColor {
        public PdfRotateViewIcon() {
            InitializeComponent();
        }
        /// <summary>
        /// Because of the as cast, this is null if the resource is missing or is not a
        /// SolidColorBrush.
        /// </summary>
        public System.Windows.Media.SolidColorBrush InverseBrush {
            get {
                return Application.Current.Resources["ESWhiteText"] as System.Windows.Media.SolidColorBrush;
            }
        }
        public System.Windows.Media.SolidColorBrush NormalBrush {
            get {
                return Application.Current.Resources["ESMainColor"] as System.Windows.Media.SolidColorBrush;
            }
        }
        public void InverseColor(bool isinverse, ItemMouseType itemMouseType) {
            // MouseOver calls set opacity to 0.85, and Checked calls restore it to 1.0.
            this.Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1.0;
            // The attached checked flag is also read. For example, a hover change with isinverse
            // false still keeps the inverted colours while IsInverseColor is true.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this)) {
                Background = InverseBrush;
                BorderBrush = NormalBrush;
            }
            else {
                Background = NormalBrush;
                BorderBrush = InverseBrush;
            }
        }
    }
}

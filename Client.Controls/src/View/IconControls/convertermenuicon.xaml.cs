/*
 * Border-based icon implementing IInverseColor that recolours a single path. InverseColor sets the
 * opacity from the mouse state and fills the path with the inverse or normal application brush,
 * depending on the caller's flag or the attached IsInverseColor flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// ConverterMenuIcon.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterMenuIcon : Border, IInverseColor
    {
        public ConverterMenuIcon()
        {
            InitializeComponent();
        }

        #region inverse
        public SolidColorBrush InverseBrush => Application.Current.Resources["ESWhiteText"] as SolidColorBrush;
        public SolidColorBrush NormalBrush => Application.Current.Resources["ESMainColor"] as SolidColorBrush;
        public void InverseColor(bool isinverse, ItemMouseType itemMouseType)
        {

            // A mouse-over state gives 0.85 opacity and any other state gives full opacity.
            Opacity = itemMouseType == ItemMouseType.MouseOver ? 0.85 : 1;

            // Either the argument or the attached flag is enough to select the inverse fill.
            if (isinverse || IconChnageColorAttched.GetIsInverseColor(this))
            {
                path.Fill=InverseBrush;
            }
            else
            {
                path.Fill = NormalBrush;
            }
        }

        #endregion

    }
}

using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// The About panel; RequestViewHelper.ShowView hosts it with an AboutTELBEZOViewModel.
    /// </summary>
    public partial class AboutTELBEZO : UserControl
    {
        public AboutTELBEZO()
        {
            InitializeComponent();
        }
    }
}

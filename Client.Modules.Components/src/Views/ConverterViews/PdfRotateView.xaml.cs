/*
 * WPF user control whose constructor just builds its XAML-declared visual tree; no other
 * code-behind logic exists.
 */
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{  
	public partial class PdfRotateView : UserControl 
	{ 
		public PdfRotateView()
		{
			this.InitializeComponent();
		}
	}
}

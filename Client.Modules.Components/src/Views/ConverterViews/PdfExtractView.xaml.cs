/*
 * WPF user control whose code-behind only loads its XAML-defined layout by calling
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{  
	public partial class PdfExtractView : UserControl 
	{ 
		public PdfExtractView()
		{
			this.InitializeComponent();
		}
	}
}

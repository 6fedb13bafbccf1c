using Client.Common.ViewModel;

namespace Client.Controls.Base
{
    /// <summary>
    /// What RequestViewHelper.ShowView shows a view in: the window's kind (its Name) and title, and
    /// the view model that is told the view has loaded and whose IsClose means OK.
    /// </summary>
    public class ShowViewModel
    {
        public ViewType ViewType { get; set; }
        public string WindowTitle { get; set; }
        public ViewModelBase DataContext { get; set; }
    }

    /// <summary>
    /// The kinds of dialog windows.
    /// </summary>
    public enum ViewType
    {
        SizeableView
    }
}

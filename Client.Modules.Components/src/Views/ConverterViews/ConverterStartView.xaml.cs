/*
 * A Grid-based start view that exposes four dependency properties for its markup to bind: an
 * open-file command, a description, a button label and an ItemsControl for the file list. None of
 * them registers a change callback, so setting them only updates bindings. The constructor only
 * loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// ConverterStartView.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterStartView : Grid
    {
        #region 

        public ICommand OpenFileCommand
        {
            get { return (ICommand)GetValue(OpenFileCommandProperty); }
            set { SetValue(OpenFileCommandProperty, value); }
        }

        public static readonly DependencyProperty OpenFileCommandProperty =
            DependencyProperty.Register("OpenFileCommand", typeof(ICommand), typeof(ConverterStartView), new PropertyMetadata(null));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Description defaults to null, unlike the Description of ConverterLoading, which has a
        /// text default. ButtonContent here does carry a default label.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(ConverterStartView), new PropertyMetadata(null));

        public string ButtonContent
        {
            get { return (string)GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }

        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(string), typeof(ConverterStartView), new PropertyMetadata("添加或拖拽文件"));

        public ItemsControl FilesControl
        {
            get { return (ItemsControl)GetValue(FilesControlProperty); }
            set { SetValue(FilesControlProperty, value); }
        }

        /// <summary>
        /// FilesControl stores a reference to another ItemsControl rather than its items, so
        /// bindings through it see that control's current contents.
        /// </summary>
        public static readonly DependencyProperty FilesControlProperty =
            DependencyProperty.Register("FilesControl", typeof(ItemsControl), typeof(ConverterStartView), new PropertyMetadata(null));
        #endregion

        public ConverterStartView()
        {
            InitializeComponent();
        }
    }
}

using Client.Service.WcfService;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Input;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// BottomView.xaml 的交互逻辑
    /// </summary>
    public partial class BottomView : UserControl
    {
        public BottomView()
        {
            InitializeComponent();
        }

        public string Display
        {
            get { return (string)GetValue(DisplayProperty); }
            set { SetValue(DisplayProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Display.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DisplayProperty =
            DependencyProperty.Register("Display", typeof(string), typeof(BottomView), new PropertyMetadata(null));

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Index.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(BottomView), new PropertyMetadata(0));


        /// <summary>
        /// Hovering holds the notice on screen; leaving starts the EndSB slide-out that
        /// BottomRightCanvas stores once the display time has passed with the pointer over it.
        /// </summary>
        public bool IsOver
        {
            get { return (bool)GetValue(IsOverProperty); }
            set { SetValue(IsOverProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsOver.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsOverProperty =
            DependencyProperty.Register("IsOver", typeof(bool), typeof(BottomView), new PropertyMetadata(false, (d, e) =>
             {
                 var view = d as BottomView;
                 if (view != null)
                 {
                     if (e.NewValue is bool b)
                     {
                         Console.WriteLine($"IsOver->{b}");
                         if (b)
                         {
                             (view.Resources["StartSB"] as Storyboard).Stop();
                         }
                         else
                         {
                             (view.Resources["EndSB"] as Storyboard)?.Begin();
                         }
                     }

                 }
             }));

        private void View_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.IsOver = true;
        }

        private void View_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.IsOver = false;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the translated file named by Display; the second button passes true instead of
            // false.
            LocalClientService.OpenTransletedFile(this.Display, false);

        }
        private void Button_Click2(object sender, RoutedEventArgs e)
        {
            LocalClientService.OpenTransletedFile(this.Display, true);

        }
    }
}

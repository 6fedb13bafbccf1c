/*
 * Code-behind for a Border that shows a list of LocalTransModel items in lb and reacts to app-wide
 * messages while it is loaded. On Loaded it registers two handlers under ModelBase: ScrollToBatch
 * scrolls a 1-based position into view, and UpdateBatchFiles writes a status onto the item at a
 * 0-based index. Unloaded hands ModelBase to UnLoadedAction. The BatchLocation property rearranges
 * alignments, margins and the visible name element for one of four corners and picks one of two
 * scroll viewer styles. ScrollViewer_Loaded applies the same style choice if the viewer appears
 * after the corner was set, and two buttons each send CancelTranslate with different payloads.
 */
using Client.Common;
using Client.EntityModels.SimpleEntityModels;
using Client.Service.LocalService;
using Client.Service.WcfService;
using Lib.Log;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using System.Collections.ObjectModel;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// BatchListView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchListView : Border
    {
        /// <summary>
        /// Serves only as the owner under which the two message handlers are registered on Loaded.
        /// The same instance is passed to UnLoadedAction on Unloaded, so both sides must use this
        /// one object.
        /// </summary>
        ViewModelBase ModelBase { get; set; } = new ViewModelBase();
        public BatchListView()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so no Loaded or Unloaded handlers are
            // attached and nothing subscribes to messages at design time.
            if (DesignerProperties.GetIsInDesignMode(this)) return;            
            // Subscribing on Loaded rather than here ties the handlers to each load and unload of
            // the control, which WPF can repeat when the element leaves and re-enters the visual
            // tree.
            this.Loaded += BatchListView_Loaded;
            this.Unloaded += BatchListView_Unloaded;
           
        }

        private void BatchListView_Unloaded(object sender, RoutedEventArgs e)
        {
            ModelBase.UnLoadedAction();
        }

        private void BatchListView_Loaded(object sender, RoutedEventArgs e)
        {
            // The argument is a 1-based position: i = 3 skips two items and scrolls the third
            // (index 2) into view. Only an int argument with an ObservableCollection item source
            // is acted on; anything else is ignored.
            MessageReceiver.MessageReceive(ModelBase, "ScrollToBatch", (Arg) =>
            {
                if (Arg is int i)
                {
                    var batchs = this.lb.ItemsSource as ObservableCollection<LocalTransModel>;
                    if (batchs != null)
                        this.lb.ScrollIntoView(batchs.Skip(i - 1).First());

                }
            });
            // A batch file ended: (its index, "Successed", "Failed" or "Canceled").
            MessageReceiver.MessageReceive(ModelBase, "UpdateBatchFiles", (Arg) =>
            {
                var batchs = this.lb.ItemsSource as ObservableCollection<LocalTransModel>;
                // Unlike ScrollToBatch, Item1 here is a 0-based index: (2, "Failed") sets the
                // third item's Status. An index at or past Count is dropped, as is any other
                // argument type.
                if (Arg is ValueTuple<int, string> file && batchs != null && file.Item1 < batchs.Count)
                    batchs[file.Item1].Status = file.Item2;
            });
        }

        public BatchLocation BatchLocation
        {
            get { return (BatchLocation)GetValue(BatchLocationProperty); }
            set { SetValue(BatchLocationProperty, value); }
        }
        /// <summary>
        /// The default is BottomRight, and the changed callback runs only when the value changes,
        /// so this layout code runs for a set to another corner, not for the default itself.
        /// </summary>
        public static readonly DependencyProperty BatchLocationProperty =
            DependencyProperty.Register("BatchLocation", typeof(BatchLocation), typeof(BatchListView), new PropertyMetadata(BatchLocation.BottomRight, (s, e) =>
            {
                var view = s as BatchListView;
                if (view != null)
                {
                    if (e.NewValue is BatchLocation l)
                        if (e.NewValue != e.OldValue)
                            switch (l)
                            {
                                // Every case shows sptop and collapses spbottom. The left corners
                                // align domains, langs and doublelang left and use
                                // ScrollViewerStyle2; the right corners align them right and use
                                // ScrollViewerStyle.
                                case BatchLocation.TopLeft:
                                    view.sptop.Visibility = Visibility.Visible;
                                    view.spbottom.Visibility = Visibility.Collapsed;
                                    view.sp1.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.pb.Margin = new Thickness(0, 5, 5, 5);
                                    view.name.Margin = new Thickness(0, 0, 0, 0);
                                    view.langs.Margin = new Thickness(0, 10, 0, 5);
                                    view.doublelang.Margin = new Thickness(0, 0, 0, 5);
                                    view.domains.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.langs.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.doublelang.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.name.Visibility = Visibility.Visible;
                                    view.name2.Visibility = Visibility.Collapsed;
                                    // ScrollViewer is null until ScrollViewer_Loaded has run. In
                                    // that case the style is set there instead, from the same
                                    // corner-to-style mapping, so the two places must be kept in
                                    // step.
                                    if(view.ScrollViewer!=null)
                                        view.ScrollViewer.Style = view.Resources[("ScrollViewerStyle2")] as Style;
                                    break;
                                case BatchLocation.TopRight:
                                    view.sptop.Visibility = Visibility.Visible;
                                    view.spbottom.Visibility = Visibility.Collapsed;
                                    view.sp1.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.pb.Margin = new Thickness(0, 5, 5, 5);
                                    view.name.Margin = new Thickness(0, 0, 0, 0);
                                    view.langs.Margin = new Thickness(0, 10, 0, 5);
                                    view.doublelang.Margin = new Thickness(0, 0, 0, 5);
                                    view.domains.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.langs.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.doublelang.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.name.Visibility = Visibility.Visible;
                                    view.name2.Visibility = Visibility.Collapsed;
                                    if (view.ScrollViewer != null)
                                        view.ScrollViewer.Style = view.Resources[("ScrollViewerStyle")] as Style;
                                    break;
                                case BatchLocation.BottomLeft:
                                    view.sptop.Visibility = Visibility.Visible;
                                    view.spbottom.Visibility = Visibility.Collapsed;
                                    view.sp1.HorizontalAlignment = HorizontalAlignment.Left;
                                    // The bottom corners reserve room beside the progress bar and
                                    // name: 60 and 40 on the right here, and on the left for
                                    // BottomRight. The top corners use no such inset.
                                    view.pb.Margin = new Thickness(0, 5, 60, 5);
                                    view.name.Margin = new Thickness(0, 0, 40, 0);
                                    view.langs.Margin = new Thickness(0, 10, 0, 5);
                                    view.doublelang.Margin = new Thickness(0, 0, 0, 5);
                                    view.domains.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.langs.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.doublelang.HorizontalAlignment = HorizontalAlignment.Left;
                                    view.name.Visibility = Visibility.Visible;
                                    view.name2.Visibility = Visibility.Collapsed;
                                    if (view.ScrollViewer != null)
                                        view.ScrollViewer.Style = view.Resources[("ScrollViewerStyle2")] as Style;
                                    break;
                                case BatchLocation.BottomRight:
                                    view.sptop.Visibility = Visibility.Visible;
                                    view.spbottom.Visibility = Visibility.Collapsed;
                                    // BottomRight is the only corner that right-aligns sp1 and
                                    // shows name2 in place of name.
                                    view.sp1.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.pb.Margin = new Thickness(60, 5, 0, 5);
                                    view.name.Margin = new Thickness(40, 0, 0, 0);
                                    view.langs.Margin = new Thickness(0, 10, 0, 5);
                                    view.doublelang.Margin = new Thickness(0, 0, 0, 5);
                                    view.domains.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.langs.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.doublelang.HorizontalAlignment = HorizontalAlignment.Right;
                                    view.name.Visibility = Visibility.Collapsed;
                                    view.name2.Visibility = Visibility.Visible;
                                    if (view.ScrollViewer != null)
                                        view.ScrollViewer.Style = view.Resources[("ScrollViewerStyle")] as Style;
                                    break;
                            }

                }
            }));
        /// <summary>
        /// Sends CancelTranslate with an empty string through Notify. Button_Click_1 sends the same
        /// key through NotifyObject with true, so the two handlers differ only in method and
        /// payload.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            MessageBase.Notify("CancelTranslate", "");
        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            MessageBase.NotifyObject("CancelTranslate",true);
        }

        /// <summary>
        /// Holds the viewer captured in ScrollViewer_Loaded so the BatchLocation callback can
        /// restyle it later. It is null before that event.
        /// </summary>
        private ScrollViewer ScrollViewer { get;  set; }
        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            this.ScrollViewer = sender as ScrollViewer;
            // Applies the style for the current BatchLocation, which covers a corner set before
            // the viewer loaded. TopLeft and BottomLeft take ScrollViewerStyle2; every other value
            // takes ScrollViewerStyle.
            switch (this.BatchLocation)
            {
                case BatchLocation.TopLeft:
                case BatchLocation.BottomLeft:
                    this.ScrollViewer.Style = this.Resources[("ScrollViewerStyle2")] as Style;
                    break;
                default:
                    this.ScrollViewer.Style = this.Resources[("ScrollViewerStyle")] as Style;
                    break;
            }
        }
    }
}

/*
 * Shows a product logo that switches between two parts, gpath and PGrid, chosen from the
 * foreign-version flag in CacheService, the IsCN property and the culture name in CulName. The
 * CulName and IsCN callbacks react to later changes, and gpath_Loaded applies the same rules once
 * the element loads, because change callbacks run only when a value actually changes. IsSmall
 * shrinks the layout, and a debug label appears only in the PService view process while debug mode
 * is on.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Client.Common.ViewModel;
using Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// NormalLogo.xaml 的交互逻辑
    /// </summary>
    public partial class NormalLogo : Grid
    {
        /// <summary>
        /// This one instance is handed to MessageReceiver on load and released through
        /// UnLoadedAction on unload, so both handlers must use this same field.
        /// </summary>
        private ViewModelBase ViewModelBase = new ViewModelBase();
        public NormalLogo()
        {
            InitializeComponent();
            Loaded += NormalLogo_Loaded;
            Unloaded += NormalLogo_Unloaded;
        }
        private void NormalLogo_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModelBase.UnLoadedAction();
        }

        private void NormalLogo_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the shared ViewModelBase to MessageReceiver with a handler whose body is
            // empty, so any message delivered here changes nothing on the control.
            Common.Base.MessageReceiver.MessageReceive(ViewModelBase, "", (object Arg) =>
            {
            });
        }
        /// <summary>
        /// Backed by IsSmallProperty, registered as "IsSmall".
        /// </summary>
        public bool IsSmall
        {
            get { return (bool)GetValue(IsSmallProperty); }
            set { SetValue(IsSmallProperty, value); }
        }
        public static readonly DependencyProperty IsSmallProperty =
             DependencyProperty.Register("IsSmall", typeof(bool), typeof(NormalLogo), new PropertyMetadata(false, (sender, e) =>
             {
                 // NewValue is a boxed bool whose ToString gives "True" or "False", which
                 // bool.Parse reads back. A false value leaves the column width and visual state
                 // as they are, so the shrink only goes one way.
                 if (bool.Parse(e.NewValue.ToString()))
                 {
                     NormalLogo thissender = sender as NormalLogo;
                     thissender.col.Width = new GridLength(0, GridUnitType.Pixel);

                     // Passing false for useTransitions moves root straight to the ToSmall state
                     // without playing a transition.
                     VisualStateManager.GoToElementState(thissender.root, "ToSmall", false);
                 }
             }));

        public bool IsCN
        {
            get { return (bool)GetValue(IsCNProperty); }
            set { SetValue(IsCNProperty, value); }
        }
        public static readonly DependencyProperty IsCNProperty =
            DependencyProperty.Register("IsCN", typeof(bool), typeof(NormalLogo), new PropertyMetadata(true, (sender, e) =>
            {
                // The foreign-version flag overrides IsCN: PGrid is shown and gpath hidden
                // whatever value is set. This callback only toggles visibility and loads no
                // culture clip; the CulName callback and gpath_Loaded do that.
                if (CacheService.Current.IsForeignVersion)
                {
                    NormalLogo thissender = sender as NormalLogo;
                    thissender.PGrid.Visibility = Visibility.Visible;
                    thissender.gpath.Visibility = Visibility.Collapsed;
                }
                else if (bool.Parse(e.NewValue.ToString()) == false)
                {
                    NormalLogo thissender = sender as NormalLogo;
                    thissender.PGrid.Visibility = Visibility.Visible;
                    thissender.gpath.Visibility = Visibility.Collapsed;
                }
                else if (bool.Parse(e.NewValue.ToString()) == true)
                {
                    NormalLogo thissender = sender as NormalLogo;
                    thissender.PGrid.Visibility = Visibility.Collapsed;
                    thissender.gpath.Visibility = Visibility.Visible;
                }
            }));

        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var label = sender as FrameworkElement;
            // Outside the PService view process the label is hidden whatever the debug flag says;
            // inside it, the label shows only while IsDebug is true.
            if (Service.StaticService.CacheService.Current.ViewProcess!= CurrentViewProcess.PService)
            {
                label.Visibility = Visibility.Collapsed;
                return;
            }
            label.Visibility = Service.StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
        }

        public string CulName
        {
            get { return (string)GetValue(CulNameProperty); }
            set { SetValue(CulNameProperty, value); }
        }
        /// <summary>
        /// Default "zh-CN". The same selection is repeated in gpath_Loaded, so the two must be kept
        /// in step. A non-English culture shows gpath only while IsCN is true.
        /// </summary>
        public static readonly DependencyProperty CulNameProperty =
            DependencyProperty.Register("CulName", typeof(string), typeof(NormalLogo), new PropertyMetadata("zh-CN", new PropertyChangedCallback((sender, e) =>
            {

                if (CacheService.Current.IsForeignVersion)
                {
                    NormalLogo thissender = sender as NormalLogo;
                    thissender.PGrid.Visibility = Visibility.Visible;
                    thissender.gpath.Visibility = Visibility.Collapsed;
                }
                else if (e.NewValue.ToString().Contains("en-") == !true && (sender as NormalLogo).IsCN)
                {
                    NormalLogo thissender = sender as NormalLogo;
                    thissender.PGrid.Visibility = Visibility.Collapsed;
                    thissender.gpath.Visibility = Visibility.Visible;
                    // The culture name is also used as a resource key. If no Geometry is stored
                    // under it, gpath keeps its previous clip and yytpath its previous data.
                    if (thissender.Resources[e.NewValue.ToString()] is System.Windows.Media.Geometry)
                    {
                        thissender.gpath.Clip = thissender.Resources[e.NewValue.ToString()] as System.Windows.Media.Geometry;
                        // yytpath draws the same Geometry instance that clips gpath.
                        thissender.yytpath.Data = thissender.gpath.Clip;
                    }
                    
                }
                else
                {
                    NormalLogo thissender = sender as NormalLogo;
                    thissender.PGrid.Visibility = Visibility.Visible;
                    thissender.gpath.Visibility = Visibility.Collapsed;
                }

            })));

        private void gpath_Loaded(object sender, RoutedEventArgs e)
        {
            // Needed because the CulName callback never runs for a value left at its default of
            // "zh-CN", so without this handler the initial visibility would not be set.
            if (CacheService.Current.IsForeignVersion)
            {
                PGrid.Visibility = Visibility.Visible;
                gpath.Visibility = Visibility.Collapsed;
            }
            else if (CulName.Contains("en-") == !true && IsCN)
            {
                PGrid.Visibility = Visibility.Collapsed;
                gpath.Visibility = Visibility.Visible;
                if (Resources[CulName] is Geometry)
                {
                    gpath.Clip = (Geometry)Resources[CulName];
                    yytpath.Data = gpath.Clip;
                }
                
            }
            else
            {
                PGrid.Visibility = Visibility.Visible;
                gpath.Visibility = Visibility.Collapsed;
            }

        }
    }
}

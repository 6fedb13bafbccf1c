/*
 * Stacks collapsible sections so that the open one fills the height left after the closed headers.
 * On initialization it reserves one header height for every child but one and subscribes to each
 * CustomExpander's Expanded and Collapsed events. The measure pass sizes closed expanders to the
 * header height and the open one to the remaining space. Opening a section closes the others, and
 * both events re-run that sizing with the panel's last desired size.
 */
namespace Client.Controls.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class PanelBar : StackPanel
    {
        /// <summary>
        /// Height reserved for the headers of the closed sections, computed once in OnInitialized,
        /// so children added later do not change it. Example: four children with the default 25
        /// header height reserve 3 × 25 = 75.
        /// </summary>
        private double stayHeight;
        /// <summary>
        /// Height given to each closed expander; the default is 25.
        /// </summary>
        public static readonly DependencyProperty ExpandHeaderHeightProperty = DependencyProperty.Register("ExpandHeaderHeight", typeof(double), typeof(PanelBar), new FrameworkPropertyMetadata(25.0));

        static PanelBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PanelBar), new FrameworkPropertyMetadata(typeof(PanelBar)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (base.Children.Count > 0)
            {
                this.stayHeight = (base.Children.Count - 1) * this.ExpandHeaderHeight;
            }
            else
            {
                this.stayHeight = 0.0;
            }

            // Only CustomExpander children are wired up; other children are stacked and measured
            // but not resized by the panel.
            foreach (object child in base.Children)
            {
                CustomExpander expander = child as CustomExpander;
                if (expander != null)
                {
                    expander.Expanded += new RoutedEventHandler(this.OnExpanded_Event);
                    expander.Collapsed += new RoutedEventHandler(this.OnCollapsed_Event);
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size desired = new Size();
            foreach (UIElement element in base.Children)
            {
                CustomExpander expander = element as CustomExpander;
                if (expander != null)
                {
                    if (expander.IsExpanded)
                    {
                        double value = 0.0;
                        // If the constraint is smaller than the reserved headers, or unbounded, the
                        // open section keeps its previous height.
                        value = constraint.Height - this.stayHeight;
                        // With a 300 high constraint and 75 reserved, the open section becomes 225
                        // high.
                        if (value > 0.0 && !double.IsInfinity(value))
                        {
                            expander.Height = value;
                        }
                    }
                    else
                    {
                        expander.Height = this.ExpandHeaderHeight;
                    }
                }
                element.Measure(constraint);
                desired.Width = Math.Max(desired.Width, element.DesiredSize.Width);
                // Children stack vertically, so their heights add up while the width is that of
                // the widest child.
                desired.Height += element.DesiredSize.Height;
            }
            // The panel reports the full space it is offered as its desired size, not the size of
            // its children; in an unbounded direction it reports what its children need.
            return new Size(double.IsInfinity(constraint.Width) ? desired.Width : constraint.Width, double.IsInfinity(constraint.Height) ? desired.Height : constraint.Height);
        }

        private void OnExpanded_Event(object sender, RoutedEventArgs e)
        {
            CustomExpander expander = sender as CustomExpander;
            foreach (object child in base.Children)
            {
                CustomExpander other = child as CustomExpander;
                if ((other != null) && (other != expander))
                {
                    other.IsExpanded = false;
                }
            }
            // Runs the sizing pass directly with the last desired size. The returned size is not
            // used; what matters is the Height it assigns to each expander, which makes the layout
            // system update.
            this.MeasureOverride(base.DesiredSize);
        }

        private void OnCollapsed_Event(object sender, RoutedEventArgs e)
        {
            this.MeasureOverride(base.DesiredSize);
        }

        public double ExpandHeaderHeight
        {
            get
            {
                return (double)base.GetValue(ExpandHeaderHeightProperty);
            }
            set
            {
                base.SetValue(ExpandHeaderHeightProperty, value);
            }
        }
    }
}

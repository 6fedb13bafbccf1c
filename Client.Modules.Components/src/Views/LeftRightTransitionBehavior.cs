/*
 * Attaches to a TransitionPresenter and, once a selector can be built, gives it a
 * ListTransitionSelector made from the forward transition, the backward transition and the item
 * list. The setup runs when the presenter loads and again whenever Items gets a new non-null
 * value, so whichever of the two comes last completes it. Changes to ForwardTransition or
 * BackwardTransition do not rerun it, so both must be set before the load or before Items.
 */
using Client.Common.Transition;
using System.Collections;
using System.Windows;
using System.Windows.Interactivity;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 主界面模块切换动画
    /// </summary>
    public class LeftRightTransitionBehavior : Behavior<TransitionPresenter>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            this.HandleTransitions();
        }

        private void HandleTransitions()
        {
            // The selector is built at most once per behavior instance; a later Items value is not
            // passed to a selector that already exists, so that selector keeps the first list.
            if (this.ForwardTransition != null && this.BackwardTransition != null && this.Items != null && Selector == null)
            {
                Selector = new ListTransitionSelector(ForwardTransition, BackwardTransition, Items);
            }

            // AssociatedObject is null when the Items callback fires before attachment. A selector
            // that the presenter already has is left in place.
            if (Selector != null && AssociatedObject != null && AssociatedObject.TransitionSelector == null)
            {
                AssociatedObject.TransitionSelector = Selector;
            }
        }

        protected override void OnDetaching()
        {
            // Unsubscribing here lets the presenter drop its reference to this behavior.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            base.OnDetaching();
        }

        private TransitionSelector Selector { get; set; }

        public static readonly DependencyProperty ForwardTransitionProperty =
            DependencyProperty.Register("ForwardTransition",
            typeof(Transition), typeof(LeftRightTransitionBehavior));

        public Transition ForwardTransition
        {
            get { return (Transition)GetValue(ForwardTransitionProperty); }
            set{SetValue(ForwardTransitionProperty,value);}
        }

        public static readonly DependencyProperty BackwardTransitionProperty =
            DependencyProperty.Register("BackwardTransition",
            typeof(Transition), typeof(LeftRightTransitionBehavior));

        public Transition BackwardTransition
        {
            get { return (Transition)GetValue(BackwardTransitionProperty); }
            set{SetValue(BackwardTransitionProperty,value);}
        }

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items",
            typeof(IList), typeof(LeftRightTransitionBehavior), new PropertyMetadata(null, (s, e) =>
            {
                // The comparison is by reference, and clearing Items to null does nothing.
                if (e.NewValue != null && e.NewValue != e.OldValue)
                {
                    LeftRightTransitionBehavior behavior = s as LeftRightTransitionBehavior;
                    if (behavior != null)
                    {
                        behavior.HandleTransitions();
                    }
                }
            }));

        public IList Items
        {
            get { return (IList)GetValue(ItemsProperty); }
            set{SetValue(ItemsProperty,value);}
        }
    }
}

/*
 * Shows its content and, on each change of content, asks TransitionSelector for a transition and
 * slides the new content along x from its Offset back to zero. With no selector, or a null
 * transition, the content switches without animation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Client.Common.Transition
{
    /// <summary>
    /// Shows its content and plays the transition that TransitionSelector picks for each change of
    /// content.
    /// </summary>
    public class TransitionPresenter : ContentControl
    {
        public static readonly DependencyProperty TransitionSelectorProperty = DependencyProperty.Register(
            "TransitionSelector", typeof(TransitionSelector), typeof(TransitionPresenter), new PropertyMetadata(null));

        public TransitionSelector TransitionSelector
        {
            get { return (TransitionSelector)GetValue(TransitionSelectorProperty); }
            set { SetValue(TransitionSelectorProperty, value); }
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            var transition = TransitionSelector?.SelectTransition(oldContent, newContent);
            if (transition != null)
            {
                // A new transform each time replaces any RenderTransform set on the presenter;
                // with Offset 200 and the default 0.3 s, the content starts 200 pixels right and
                // reaches its place 0.3 seconds later.
                var move = new TranslateTransform();
                RenderTransform = move;
                move.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(transition.Offset, 0, transition.Duration));
            }
        }
    }
}

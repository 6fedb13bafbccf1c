/*
 * Binds the attached TextBlock's Text to a property of LangHelper.Language named "StringLabel_"
 * plus the TextBlock's Tag, so the label follows changes to that property.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using Client.Controls.Base;

namespace Client.Modules.Components.Views
{
    public class BindingTextBehavior : Behavior<TextBlock>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // Tag must be set before attaching, since a null Tag throws here; a Tag of "Title"
            // gives the path StringLabel_Title.
            Binding b = new Binding()
            {
                Source = LangHelper.Language,
                Path = new System.Windows.PropertyPath("StringLabel_" + AssociatedObject.Tag.ToString()),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = BindingMode.TwoWay
            };

            AssociatedObject.SetBinding(TextBlock.TextProperty, b);
        }
    }
}

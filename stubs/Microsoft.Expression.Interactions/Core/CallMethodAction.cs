// Stand-in for Microsoft.Expression.Interactivity.Core.CallMethodAction (Blend SDK's Microsoft.Expression.Interactions.dll).
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactions", "Microsoft.Expression.Interactivity.Core")]

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>
    /// Calls the public method MethodName of TargetObject (or of the element, without one): a
    /// parameterless one, or one taking (sender, event args) that fit the element and the
    /// trigger's parameter.
    /// </summary>
    public class CallMethodAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty TargetObjectProperty = DependencyProperty.Register(
            "TargetObject", typeof(object), typeof(CallMethodAction), new PropertyMetadata(null));
        public static readonly DependencyProperty MethodNameProperty = DependencyProperty.Register(
            "MethodName", typeof(string), typeof(CallMethodAction), new PropertyMetadata(null));

        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        public string MethodName
        {
            get { return (string)GetValue(MethodNameProperty); }
            set { SetValue(MethodNameProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var target = TargetObject ?? AssociatedObject;
            if (target == null || AssociatedObject == null)
                return;
            var methods = target.GetType().GetMethods().Where(m => m.Name == MethodName).ToList();
            var noArgs = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (noArgs != null)
            {
                noArgs.Invoke(target, null);
                return;
            }
            var withArgs = methods.FirstOrDefault(m =>
            {
                var p = m.GetParameters();
                return p.Length == 2 && parameter != null && p[0].ParameterType.IsInstanceOfType(AssociatedObject) && p[1].ParameterType.IsInstanceOfType(parameter);
            });
            if (withArgs == null)
                throw new System.ArgumentException("No method '" + MethodName + "' on " + target.GetType().Name + " fits the call.");
            withArgs.Invoke(target, new[] { AssociatedObject, parameter });
        }
    }
}

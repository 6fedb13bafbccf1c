// Stand-in for Microsoft.Expression.Interactivity.Core.CallMethodAction (Blend SDK's Microsoft.Expression.Interactions.dll).
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactions", "Microsoft.Expression.Interactivity.Core")]

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>
    /// Names the method MethodName of TargetObject that a trigger calls; the client's only action,
    /// CallMethodTrigger, makes the call itself.
    /// </summary>
    public abstract class CallMethodAction : TriggerAction<DependencyObject>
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
    }
}

using Microsoft.Expression.Interactivity.Core;
using System;
using System.Linq;
using System.Windows;

namespace Client.Controls.Triggers
{
    /// <summary>
    /// TriggerActions
    /// </summary>
    public class CallMethodTrigger : CallMethodAction
    {
        public CallMethodTrigger()
        {
        }

        /// <summary>
        /// Looks up the target's method by name through reflection. With Para set, it first tries
        /// an overload matched on parameter types, otherwise it falls back to the first method with
        /// that name and passes Para as the only argument.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            Type typeInfo = this.TargetObject.GetType();
            System.Reflection.MethodInfo method;

            if (Para != null)
            {
                // The overload taking one parameter of Para's type is called with Para; what it
                // returns is stored in Result.
                method = typeInfo.GetMethods().FirstOrDefault(t => t.Name == this.MethodName && t.GetParameters().Length == 1 && t.GetParameters()[0].ParameterType.FullName == Para.GetType().FullName);
                if (method != null)
                {
                    if (method.ReturnType != typeof(void))
                        Result = method.Invoke(this.TargetObject, new[] { Para });
                    else
                        method.Invoke(this.TargetObject, new[] { Para });
                }
                else
                {
                    method = typeInfo.GetMethods().FirstOrDefault(t => t.Name == this.MethodName);
                    if (method != null)
                        method.Invoke(this.TargetObject, new object[] { Para });
                }
            }
            else
            {
                // With no Para set, a missing method name gives null here and the Invoke below
                // throws.
                method = typeInfo.GetMethods().FirstOrDefault(t => t.Name == this.MethodName);
                method.Invoke(this.TargetObject, null);
            }

        }

        public object Para
        {
            get { return GetValue(ParaProperty); }
            set { SetValue(ParaProperty, value); }
        }
        public static readonly DependencyProperty ParaProperty = DependencyProperty.Register("Para", typeof(object), typeof(CallMethodTrigger), new PropertyMetadata(null));

        /// <summary>
        /// Paras is not read by Invoke.
        /// </summary>
        public object[] Paras
        {
            get { return (object[])GetValue(ParasProperty); }
            set { SetValue(ParasProperty, value); }
        }
        public static readonly DependencyProperty ParasProperty = DependencyProperty.Register("Paras", typeof(object[]), typeof(CallMethodTrigger), new PropertyMetadata(null));


        public object Result
        {
            get { return GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(object), typeof(CallMethodTrigger), new PropertyMetadata(null));



    }
}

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
        /// an overload taking Para's exact type, otherwise it falls back to the first overload with
        /// one parameter that accepts Para. Without Para it calls the parameterless overload; a
        /// missing method is not called.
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
                    method = typeInfo.GetMethods().FirstOrDefault(t => t.Name == this.MethodName && t.GetParameters().Length == 1 && t.GetParameters()[0].ParameterType.IsInstanceOfType(Para));
                    if (method != null)
                        method.Invoke(this.TargetObject, new object[] { Para });
                }
            }
            else
            {
                method = typeInfo.GetMethods().FirstOrDefault(t => t.Name == this.MethodName && t.GetParameters().Length == 0);
                method?.Invoke(this.TargetObject, null);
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

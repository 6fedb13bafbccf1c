// Stand-in for System.Windows.Interactivity.TriggerAction and TriggerAction<T> (Blend SDK).
namespace System.Windows.Interactivity
{
    /// <summary>
    /// An action that a trigger invokes on the element it is attached to.
    /// </summary>
    public abstract class TriggerAction : AttachableObject
    {
        internal TriggerAction(Type associatedType) : base(associatedType)
        {
        }

        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction() : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}

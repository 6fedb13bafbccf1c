// Stand-in for System.Windows.Interactivity.Behavior and Behavior<T> (Blend SDK).
namespace System.Windows.Interactivity
{
    public abstract class Behavior : AttachableObject
    {
        internal Behavior(Type associatedType) : base(associatedType)
        {
        }
    }

    /// <summary>
    /// Adds behaviour to an element of type T; Attach sets AssociatedObject and calls OnAttached.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}

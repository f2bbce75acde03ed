// STAND-IN: a small replacement for the Blend SDK's System.Windows.Interactivity assembly, which no
// package registry here serves. It holds only what xSyncUILib's Behaviors use (Behavior<T> with
// AssociatedObject, OnAttached, OnDetaching, and TypeConstraintAttribute) plus Attach/Detach, so a
// behavior can be attached to and detached from an element from code.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// Base of a behavior that adds logic to one object of type <typeparamref name="T"/>.
    /// </summary>
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        /// <summary>
        /// The object the behavior is attached to, or null while detached.
        /// </summary>
        protected T AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches the behavior to <paramref name="dependencyObject"/> and calls OnAttached.
        /// Attaching again to the same object does nothing.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, this.AssociatedObject))
            {
                return;
            }
            if (this.AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another object.");
            }
            if (!(dependencyObject is T))
            {
                throw new InvalidOperationException("The behavior can only be attached to " + typeof(T).FullName + ".");
            }

            this.AssociatedObject = (T)dependencyObject;
            this.OnAttached();
        }

        /// <summary>
        /// Calls OnDetaching and releases the associated object. Does nothing while detached.
        /// </summary>
        public void Detach()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.OnDetaching();
            this.AssociatedObject = null;
        }

        /// <summary>
        /// Called after the behavior is attached; AssociatedObject is set.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called before the behavior is detached; AssociatedObject is still set.
        /// </summary>
        protected virtual void OnDetaching()
        {
        }
    }

    /// <summary>
    /// Names the type of object a behavior may be attached to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class TypeConstraintAttribute : Attribute
    {
        public TypeConstraintAttribute(Type constraint)
        {
            this.Constraint = constraint;
        }

        public Type Constraint { get; private set; }
    }
}

// Stand-in for the package Microsoft.Xaml.Behaviors.Wpf (not served): a behavior attaches to one element, which it
// then knows as AssociatedObject, and is told when it is attached and detached. Only the members the project calls.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>Base of a behavior for elements of type T.</summary>
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
                throw new InvalidOperationException("The behavior is already attached.");
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}

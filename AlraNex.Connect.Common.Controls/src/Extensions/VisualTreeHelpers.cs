using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace AlraNex.Connect.Common.Controls.Extensions
{
  [SuppressMessage(
    "StyleCop.CSharp.ReadabilityRules",
    "SA1649:File name should match first type name",
    Justification = "Reviewed, since this is just a naming thing.")]
  public static class VisualTreeHelpers
  {
    #region Dependency Property Helper Methods

    /// <summary>
    /// Finds a parent of a given item in the visual tree.
    /// </summary>
    /// <param name="child">A direct or indirect child of the
    /// queried item.</param>
    /// <typeparam name="T">The type of the queried item.</typeparam>
    /// <returns>The first parent item that matches the submitted
    /// type parameter. If not matching item can be found,
    /// a null reference is being returned.</returns>
    public static T FindParent<T>(this DependencyObject child)
        where T : DependencyObject
    {
      // get parent item
      DependencyObject parentObject = VisualTreeHelper.GetParent(child);

      // we've reached the end of the tree
      if (parentObject == null)
      {
        // Reached the root without finding a T.
        return null;
      }

      // check if the parent matches the type we're looking for
      if (parentObject is not T parent)
      {
        // use recursion to proceed with next level
        return parentObject.FindParent<T>();
      }

      // The nearest matching ancestor is returned, not the farthest.
      return parent;
    }

    #endregion
  }
}

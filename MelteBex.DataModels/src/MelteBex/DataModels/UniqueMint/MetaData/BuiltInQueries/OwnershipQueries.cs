using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.MyUml.Uml2;

namespace MelteBex.DataModels.UniqueMint.MetaData.BuiltInQueries;

/// <summary>
/// Queries along the ownership tree of a facade.
/// </summary>
public static class OwnershipQueries
{
    /// <summary>The owners of an element that are <typeparamref name="T"/>, nearest first.</summary>
    public static IEnumerable<T> GetAncestors<T>(this IMyUmlElement element)
    {
        var visited = new HashSet<Identifier>();
        for (var current = element?.Owner; current != null && visited.Add(current.Identifier); current = current.Owner)
        {
            if (current is T typed)
            {
                yield return typed;
            }
        }
    }

    /// <summary>Everything an object owns, directly or further down, depth first in owned order.</summary>
    public static IEnumerable<IModelObject> GetDescendants(this IModelObject modelObject)
    {
        return GetDescendantsAndSelf(modelObject).Skip(1);
    }

    /// <summary>The descendants that are <typeparamref name="T"/>.</summary>
    public static IEnumerable<T> GetDescendants<T>(this IModelObject modelObject)
    {
        return GetDescendants(modelObject).OfType<T>();
    }

    /// <summary>The object, then its descendants, depth first in owned order.</summary>
    public static IEnumerable<IModelObject> GetDescendantsAndSelf(this IModelObject modelObject)
    {
        if (modelObject == null)
        {
            yield break;
        }

        var visited = new HashSet<Identifier>();
        var stack = new Stack<IModelObject>();
        stack.Push(modelObject);
        while (stack.Count > 0)
        {
            var current = stack.Pop();
            if (!visited.Add(current.Identifier))
            {
                continue;
            }

            yield return current;
            if (current is IMyUmlElement element)
            {
                foreach (var child in element.OwnedElements.Reverse())
                {
                    stack.Push(child);
                }
            }
        }
    }
}

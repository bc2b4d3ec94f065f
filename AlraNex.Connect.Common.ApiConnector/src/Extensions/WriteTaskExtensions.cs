/*
 * Walks a write-task tree depth-first, yielding each task lazily before its children, with
 * siblings in ascending sort ordinal; the source is depth 0 and the limit is inclusive.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Extensions;

public static class WriteTaskExtensions
{
    public static IEnumerable<IWriteTask> TraverseAndSortTasks(
    this IWriteTask source,
    Func<IWriteTask, IEnumerable<IWriteTask>> fnRecurse,
    uint depth = uint.MaxValue)
    {
        var stack = new Stack<(IWriteTask? item, uint depth, ImmutableHashSet<IWriteTask> path)>();
        stack.Push((source, 0, ImmutableHashSet<IWriteTask>.Empty));

        while (stack.Any())
        {
            // path holds only the current item's ancestors, so a task reached through two branches
            // is yielded twice; only a repeat within its own ancestor chain is skipped.
            var (current, currentDepth, path) = stack.Pop();

            // 1) Skip nulls, items beyond the depth limit and cycles:
            if (current is null || currentDepth > depth || path.Contains(current))
                continue;

            // 2) Compute the new path:
            var newPath = path.Add(current);

            var children = fnRecurse(current);
            if (children != null)
            {
                // Pushed in descending order so the stack pops ascending: ordinals 3,1,2 are
                // pushed 3,2,1 and yielded 1,2,3.
                foreach (var child in children.OrderByDescending(c => c.MetaInfo.GetTaskSortPosition()))
                {
                    if (child is not null)
                        stack.Push((child, currentDepth + 1, newPath));
                }
            }
            yield return current!;
        }
    }
}

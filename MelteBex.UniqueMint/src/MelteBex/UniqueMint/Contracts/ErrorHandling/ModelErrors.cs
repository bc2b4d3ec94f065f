using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.UniqueMint.Contracts.ErrorHandling;

/// <summary>The kind of a model error: a header and what it means.</summary>
public sealed record ModelErrorType(string Header, string Description);

/// <summary>One exact error: message, category and code.</summary>
public sealed record ModelErrorDetail(string ErrorMessage, string Category, string ErrorCode);

/// <summary>An error of the model at one element.</summary>
public sealed record ModelError(ModelErrorType Type, ModelErrorDetail Detail, Identifier Identifier);

/// <summary>
/// Structural errors of a model that make it unfit to synchronise: elements whose owner is not in the model (nor one of the
/// fixed containers), and ownership cycles.
/// </summary>
public static class ModelErrorQueries
{
    private static readonly ModelErrorType Ownership = new("Ownership", "Elements must be owned by an element of the model, without cycles");

    public static IEnumerable<ModelError> GetModelErrors(this IModelView view)
    {
        foreach (var intermediateObject in view.CachedElements().OfType<IIntermediateObject>())
        {
            var id = intermediateObject.Identifier;
            var owner = view.GetOwner(id);
            if (owner == null)
            {
                continue;
            }

            // The fixed containers of reference data (stereotypes, ...) and lost objects own without being objects of the model.
            if (view.GetObject(owner) == null && owner != ReferenceData.Instance.Root && !LostAndFound.Instance.Identifiers.Contains(owner))
            {
                yield return new ModelError(Ownership, new ModelErrorDetail($"Owner {owner} is not in the model", "Error", "OWNER_MISSING"), id);
                continue;
            }

            var visited = new HashSet<Identifier> { id };
            for (var current = owner; current != null; current = view.GetOwner(current))
            {
                if (current == id)
                {
                    yield return new ModelError(Ownership, new ModelErrorDetail("The element owns itself through its owners", "Error", "OWNER_CYCLE"), id);
                    break;
                }

                if (!visited.Add(current))
                {
                    break;
                }
            }
        }
    }

    /// <summary>The errors by kind, then by exact error, each listing the identifiers it occurs at.</summary>
    public static IEnumerable<IGrouping<ModelErrorType, IGrouping<ModelErrorDetail, Identifier>>> GroupedByTypeAndExactError(this IEnumerable<ModelError> errors)
        => errors.GroupBy(e => e.Type)
            .SelectMany(byType => byType.GroupBy(e => e.Detail, e => e.Identifier).Select(byDetail => (byType.Key, byDetail)))
            .GroupBy(x => x.Key, x => x.byDetail)
            .ToList();
}

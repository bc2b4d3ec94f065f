namespace MelteBex.UniqueMint.Contracts.Adapters;

/// <summary>
/// What a write task does. <see cref="Unchanged"/> is <see cref="None"/>: the element takes part (e.g. in sorting) but needs no write.
/// </summary>
public enum TaskType
{
    None = 0,
    Unchanged = None,
    Create,
    Update,
    Delete,
    Reference,
    Element,
    Property,
    GlobalTag,
    CreateObject,
    DeleteObject,
}

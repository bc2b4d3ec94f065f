using MelteBex.UniqueMint.Contracts.ObjectStore;

namespace MelteBex.UniqueMint;

/// <summary>
/// Creates the stores readers collect their model in.
/// </summary>
public static class ModelStoreFactory
{
    public static ModelStore GetModelStore() => new ModelStore();
}

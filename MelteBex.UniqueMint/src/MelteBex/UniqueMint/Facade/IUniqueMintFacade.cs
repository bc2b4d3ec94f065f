using MelteBex.DataModels.UniqueMint.MetaData.Facade;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint.Facade;

/// <summary>
/// The typed MyUml facade over a model view; its objects read and write through to the view.
/// </summary>
public interface IUniqueMintFacade : IFacade
{
    IModelView ModelView { get; }
}

/// <summary>
/// Wraps views into facades.
/// </summary>
public static class UniqueMintFacadeFactory
{
    /// <summary>A facade over the view; a read-only facade refuses changes through its objects.</summary>
    public static IUniqueMintFacade CreateFacade(IModelView modelView, bool isReadOnly = false) => new UniqueMintFacade(modelView, isReadOnly);
}

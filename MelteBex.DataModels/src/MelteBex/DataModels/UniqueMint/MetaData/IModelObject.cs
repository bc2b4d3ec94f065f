using MelteBex.DataModels.UniqueMint.MetaData.Facade;

namespace MelteBex.DataModels.UniqueMint.MetaData;

/// <summary>
/// A typed object of a facade; it stands for the intermediate object with the same identifier in the facade's view.
/// </summary>
public interface IModelObject
{
    Identifier Identifier { get; }

    /// <summary>The facade the object was obtained from.</summary>
    IFacade OwningFacade { get; }

    /// <summary>Removes the object, everything it owns and all references to or from them from the view.</summary>
    void Delete();
}

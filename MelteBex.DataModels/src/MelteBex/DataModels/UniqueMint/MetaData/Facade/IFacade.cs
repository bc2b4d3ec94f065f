using System.Collections.Generic;

namespace MelteBex.DataModels.UniqueMint.MetaData.Facade;

/// <summary>
/// Typed access to one model view: each intermediate object is seen as the MyUml interface of its UML type.
/// </summary>
public interface IFacade
{
    /// <summary>The objects without owner.</summary>
    IEnumerable<IModelObject> GetRootModelObjects();

    /// <summary>The typed object of an identifier, or null when the view holds no such object.</summary>
    IModelObject GetModelObject(Identifier identifier);

    /// <summary>The typed object of an identifier when it is a <typeparamref name="T"/>, else null.</summary>
    T GetModelObject<T>(Identifier identifier) where T : class, IModelObject;

    /// <summary>Creates an object of the UML type that <typeparamref name="T"/> stands for, with the given id, owned by <paramref name="ownerId"/>.</summary>
    T CreateNewModelObject<T>(Identifier ownerId, Identifier newId) where T : class, IModelObject;
}

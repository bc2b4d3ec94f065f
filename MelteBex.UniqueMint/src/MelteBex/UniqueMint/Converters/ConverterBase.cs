using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint.Converters;

/// <summary>
/// A reader that converts another: <see cref="GetElements"/> yields what one source object converts to. The model's roots and
/// ownership walk come from the source; objects and outgoing references are answered from the converted elements.
/// </summary>
public abstract class ConverterBase : IModelReader
{
    protected ConverterBase(IModelReader sourceRepository)
    {
        SourceRepository = sourceRepository;
    }

    /// <summary>The reader being converted.</summary>
    public IModelReader SourceRepository { get; }

    public ConverterOptions Options { get; } = new ConverterOptions();

    /// <summary>The profile models (stereotypes, tag definitions) the conversion looks things up in.</summary>
    public IEnumerable<IModelView> Profiles { get; set; } = Enumerable.Empty<IModelView>();

    public virtual ModelMetadata Metadata => SourceRepository?.Metadata;

    /// <summary>What the source object of this identifier converts to: objects and references.</summary>
    public abstract IEnumerable<IIntermediateElement> GetElements(Identifier identifier);

    public virtual IEnumerable<Identifier> GetRootIdentifiers() => SourceRepository.GetRootIdentifiers();

    public virtual IEnumerable<IIntermediateObject> GetRootObjects() => GetRootIdentifiers().Select(GetObject).Where(o => o != null);

    public virtual IIntermediateObject GetObject(Identifier identifier)
        => identifier == null ? null : GetElements(identifier).OfType<IIntermediateObject>().FirstOrDefault(o => o.Identifier == identifier);

    public virtual Identifier GetOwner(Identifier identifier) => GetOutReferences(identifier, "Owner").FirstOrDefault()?.Target;

    public virtual IIntermediateObject GetOwnerObject(Identifier identifier) => GetObject(GetOwner(identifier));

    public virtual IEnumerable<Identifier> GetOutReferences(IReadOnlyIntermediateObject intermediateObject, string groupName)
        => intermediateObject == null ? Enumerable.Empty<Identifier>() : GetOutReferences(intermediateObject.Identifier, groupName).Select(r => r.Target);

    public virtual IEnumerable<IntermediateReference> GetOutReferences(Identifier source, string groupName)
        => source == null
            ? Enumerable.Empty<IntermediateReference>()
            : GetElements(source).OfType<IntermediateReference>().Where(r => r.Source == source && (groupName == null || r.GroupName == groupName));

    /// <summary>Incoming references are those of the source model; they drive the ownership walk.</summary>
    public virtual IEnumerable<IntermediateReference> GetInReferences(Identifier target) => SourceRepository.GetInReferences(target);

    public virtual IEnumerable<IntermediateReference> GetInReferences(Identifier target, string groupName) => SourceRepository.GetInReferences(target, groupName);
}

/// <summary>
/// Settings of a conversion.
/// </summary>
public class ConverterOptions
{
    /// <summary>Whether tagged values that only hold their definition's default are kept.</summary>
    public bool StoreTagDefaults { get; set; }
}

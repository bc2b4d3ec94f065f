/*
 * Defines the two shapes of write task. ElementWriteTask holds the whole intermediate object and
 * reads its properties from it. PropertyWriteTask holds only an explicit property list. Both copy
 * the given sequences into lists when constructed, and turn null sequences into empty ones.
 * Identifier and meta info are fixed once built, while the command type and the owner can still be
 * reassigned.
 */
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;

namespace MelteBex.UniqueMint.Adapters;

/// <summary>
/// A task that writes only properties (an update): the changed ones, a null value meaning "clear".
/// </summary>
public interface IPropertyWriteTask : IWriteTask
{
}

/// <summary>
/// A task carrying the whole object.
/// </summary>
public class ElementWriteTask : IElementWriteTask
{
    /// <summary>
    /// The snapshot of the references taken in the constructor; IntermediateReferences exposes this
    /// list.
    /// </summary>
    private readonly List<IntermediateReference> _references;

    public ElementWriteTask(TaskType commandType, Identifier identifier, MetaInfo metaInfo, IIntermediateObject intermediateObject,
        IEnumerable<IntermediateReference> references, Identifier ownerIdentifier)
    {
        CommandType = commandType;
        IntermediateObjectGuid = identifier;
        // Explicit metadata wins; otherwise the object's own is used, then MetaInfo.Empty, so a
        // task built with neither still has metadata.
        MetaInfo = metaInfo ?? intermediateObject?.MetaInfo ?? MetaInfo.Empty;
        IntermediateObject = intermediateObject;
        // ToList enumerates a deferred source once here, so later changes to the caller's sequence
        // do not reach the task.
        _references = (references ?? Enumerable.Empty<IntermediateReference>()).ToList();
        IntermediateObjectOwnerGuid = ownerIdentifier;
    }

    public TaskType CommandType { get; set; }

    public Identifier IntermediateObjectGuid { get; }

    public Identifier IntermediateObjectOwnerGuid { get; set; }

    public MetaInfo MetaInfo { get; }

    public IIntermediateObject IntermediateObject { get; }

    public IEnumerable<IntermediateReference> IntermediateReferences => _references;

    /// <summary>
    /// Returns the object's whole property bag, not just changed properties, and an empty sequence
    /// when the task has no object.
    /// </summary>
    public IEnumerable<IntermediateProperty> GetIntermediateProperties() => IntermediateObject?.PropertyBag ?? Enumerable.Empty<IntermediateProperty>();

    public override string ToString() => $"{CommandType} {IntermediateObjectGuid} (owner {IntermediateObjectOwnerGuid})";
}

/// <summary>
/// A task carrying changed properties only.
/// </summary>
public class PropertyWriteTask : IPropertyWriteTask
{
    private readonly List<IntermediateProperty> _properties;
    private readonly List<IntermediateReference> _references;

    public PropertyWriteTask(TaskType commandType, Identifier identifier, MetaInfo metaInfo, IEnumerable<IntermediateProperty> properties,
        IEnumerable<IntermediateReference> references, Identifier ownerIdentifier)
    {
        CommandType = commandType;
        IntermediateObjectGuid = identifier;
        // Unlike ElementWriteTask there is no object to take metadata from, so a null argument
        // goes straight to MetaInfo.Empty.
        MetaInfo = metaInfo ?? MetaInfo.Empty;
        // Snapshot of the properties; duplicates by name and namespace are kept as given, since no
        // merge happens here.
        _properties = (properties ?? Enumerable.Empty<IntermediateProperty>()).ToList();
        _references = (references ?? Enumerable.Empty<IntermediateReference>()).ToList();
        IntermediateObjectOwnerGuid = ownerIdentifier;
    }

    public TaskType CommandType { get; set; }

    public Identifier IntermediateObjectGuid { get; }

    public Identifier IntermediateObjectOwnerGuid { get; set; }

    public MetaInfo MetaInfo { get; }

    public IEnumerable<IntermediateReference> IntermediateReferences => _references;

    public IEnumerable<IntermediateProperty> GetIntermediateProperties() => _properties;

    public override string ToString() => $"{CommandType} {IntermediateObjectGuid} (owner {IntermediateObjectOwnerGuid})";
}

using System.Collections.Generic;
using System.Threading.Tasks;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts.Adapters;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// One change to write to a target: kind, element, owner, info tags and the references that go with it.
/// </summary>
public interface IWriteTask
{
    TaskType CommandType { get; set; }

    Identifier IntermediateObjectGuid { get; }

    Identifier IntermediateObjectOwnerGuid { get; set; }

    MetaInfo MetaInfo { get; }

    IEnumerable<IntermediateReference> IntermediateReferences { get; }

    IEnumerable<IntermediateProperty> GetIntermediateProperties();
}

/// <summary>
/// A task that carries the whole object (create, delete, unchanged).
/// </summary>
public interface IElementWriteTask : IWriteTask
{
    IIntermediateObject IntermediateObject { get; }
}

/// <summary>
/// Writes the changes between two revisions of a repository to a target.
/// </summary>
public interface IWriteAdapter
{
    /// <summary>Writes; returns the identifiers that could not be written.</summary>
    ISet<Identifier> Save(IIntermediateRepository repository, ObjectId from, ObjectId to, SaveOptions saveOptions);
}

/// <summary>
/// A write adapter that writes asynchronously.
/// </summary>
public interface IAsyncWriteAdapter : IWriteAdapter
{
    Task<ISet<Identifier>> SaveAsync(IIntermediateRepository repository, ObjectId from, ObjectId to, SaveOptions saveOptions);
}

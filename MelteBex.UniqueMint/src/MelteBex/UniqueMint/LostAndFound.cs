using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.UniqueMint;

/// <summary>
/// The fixed container of reference data shared by models (stereotypes, types, …).
/// </summary>
public sealed class ReferenceData
{
    public static ReferenceData Instance { get; } = new ReferenceData();

    private ReferenceData()
    {
    }

    public Identifier Root { get; } = new Identifier("{0F1C5E2A-7D43-4B8E-9A61-3C2B7E5D9F10}");
}

/// <summary>
/// The fixed container of objects whose owner was lost; its objects are written on every save.
/// </summary>
public sealed class LostAndFound
{
    public static LostAndFound Instance { get; } = new LostAndFound();

    private LostAndFound()
    {
        Identifiers = new HashSet<Identifier> { Root };
    }

    public Identifier Root { get; } = new Identifier("{6B8E4D1F-2C9A-4E57-B3D0-8A1F5C7E2B94}");

    /// <summary>The container and the objects put into it.</summary>
    public ISet<Identifier> Identifiers { get; }
}

using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

namespace AlraNex.Connect.Common.Addin;

/// <summary>
/// Owner ids of an item to clean up: for an element ParentID is the package holding it; for a connector ParentID is the
/// element it starts from and PackageID that element's package.
/// </summary>
internal record ItemOwner(int ParentID, int PackageID);

/// <summary>
/// An element, connector or diagram that may carry a marker stereotype (such as "deleted"): the marker can be removed from
/// it, or the item from the model.
/// </summary>
internal abstract class ItemCleanup
{
    protected readonly IExtendedRepository Repository;
    private readonly TaggedElement _taggedElement;

    protected ItemCleanup(GuidItem item, int id, string name, ItemOwner owner, TaggedElement taggedElement, IExtendedRepository repository)
    {
        Repository = repository;
        Guid = item.Guid;
        ObjectType = item.ObjType;
        Id = id;
        Name = name;
        EaItem = owner;
        _taggedElement = taggedElement;
    }

    public string Guid { get; }

    public ObjectType ObjectType { get; }

    public int Id { get; }

    public string Name { get; }

    public ItemOwner EaItem { get; }

    /// <summary>
    /// True once the item is gone from the model.
    /// </summary>
    public bool IsDeleted => Repository.GetObjByGuid(Guid) == null;

    public bool HasMetadataValueForTag(string tag) => _taggedElement?.HasStereotype(tag) == true;

    public bool RemoveMetadataValueForTag(string tag) => _taggedElement?.RemoveStereotype(tag) == true;

    public abstract void DeleteItemFromDb();

    /// <summary>
    /// Null for other kinds of items and for items not found.
    /// </summary>
    public static ItemCleanup Create(GuidItem item, IExtendedRepository repository) => item.ObjType switch
    {
        ObjectType.otElement => repository.GetElementByGuid(item.Guid, false) is { } element ? new ItemCleanup_elem(item, element, repository) : null,
        ObjectType.otConnector => repository.GetConnectorByGuid(item.Guid) is { } connector ? new ItemCleanup_cncr(item, connector, repository) : null,
        ObjectType.otDiagram => repository.GetObjByGuid(item.Guid)?.Diagram is { } diagram ? new ItemCleanup_dgrm(item, diagram, repository) : null,
        _ => null
    };
}

internal class ItemCleanup_elem(GuidItem item, Element element, IExtendedRepository repository)
    : ItemCleanup(item, element.Id, element.Name, new ItemOwner(element.PackageID, element.PackageID), new ModelElement(element, repository), repository)
{
    public override void DeleteItemFromDb() => Repository.Remove.Element(element);
}

internal class ItemCleanup_cncr(GuidItem item, MelteBex.Components.EAAddinFramework.Contracts.Types.Connector connector, IExtendedRepository repository)
    : ItemCleanup(item, connector.Id, connector.Name, new ItemOwner(connector.ClientID, repository.GetElementById(connector.ClientID)?.PackageID ?? 0),
        new ConnectorElement(connector, repository), repository)
{
    public override void DeleteItemFromDb() => Repository.Remove.Connector(connector);
}

internal class ItemCleanup_dgrm(GuidItem item, Diagram diagram, IExtendedRepository repository)
    : ItemCleanup(item, diagram.Id, diagram.Name, new ItemOwner(0, diagram.PackageID), new DiagramElement(diagram, repository), repository)
{
    public override void DeleteItemFromDb() => Repository.Remove.Diagram(diagram);
}

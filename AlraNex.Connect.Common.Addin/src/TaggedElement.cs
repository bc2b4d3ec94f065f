/*
 * Wraps repository connectors, diagrams, model elements and packages behind one abstract base, so
 * callers can read identity, name and stereotypes and remove a stereotype without knowing the
 * object kind. The static From factory picks a wrapper from a GuidItem's object type. Each
 * constructor marks the wrapper empty when the wrapped object is null or its id is below 1, and
 * only otherwise copies id, guid and name. Stereotype reads and writes go straight to the wrapped
 * object, and Update or Remove hand that object to the shared repository. RemoveStereotype
 * therefore edits the object first and then persists it through Update.
 */
using System;
using System.Linq;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;

namespace AlraNex.Connect.Common.Addin;

internal class ConnectorElement : TaggedElement
{
    public MelteBex.Components.EAAddinFramework.Contracts.Types.Connector Connector { get; }

    public ConnectorElement(MelteBex.Components.EAAddinFramework.Contracts.Types.Connector connector, IExtendedRepository repository) : base(repository)
    {
        Connector = connector;
        // An id below 1 counts as no object; an empty wrapper keeps Id at -1 and Name and
        // GuidString as empty strings.
        IsEmpty = Connector is null || Connector.Id < 1;
        if (!IsEmpty)
        {
            Id = Connector.Id;
            GuidString = Connector.Guid;
            // GetName reads Connector's fields, so it may only run after the empty check has ruled
            // out a null connector.
            Name = GetName();
        }
    }

    /// <summary>
    /// nameof gives the literal "Connector", which appears in RemoveStereotype's error log.
    /// </summary>
    public override string ElementType => nameof(Connector);

    /// <summary>
    /// Persists pending changes on the wrapped connector, such as edits made through the stereotype
    /// setters.
    /// </summary>
    public override void Update() => CurrentRepository.Update.Connector(Connector);

    public override void Remove() => CurrentRepository.Remove.Connector(Connector);

    public override string StereoType
    {
        get => Connector.Stereotype;
        set => Connector.Stereotype = value;
    }

    public override string StereoTypeEx
    {
        get => Connector.StereotypeEx;
        set => Connector.StereotypeEx = value;
    }
    
    /// <summary>
    /// Falls back to the client and supplier element names when the connector has none, for example
    /// "(Order-&gt;Customer)"; a lookup returning null leaves that side blank, giving
    /// "(-&gt;Customer)".
    /// </summary>
    private string GetName()
    {
        if (!string.IsNullOrEmpty(Connector.Name)) return Connector.Name;
        var client = CurrentRepository.GetElementById(Connector.ClientID, false);
        var supplier = CurrentRepository.GetElementById(Connector.SupplierID, false);
        return $"({client?.Name}->{supplier?.Name})";
    }
}

internal class DiagramElement : TaggedElement
{
    public Diagram Diagram { get; }

    public DiagramElement(Diagram diagram, IExtendedRepository repository) : base(repository)
    {
        Diagram = diagram;
        IsEmpty = Diagram is null || Diagram.Id < 1;
        if (!IsEmpty)
        {
            Id = Diagram.Id;
            GuidString = Diagram.Guid;
            Name = Diagram.Name;
        }
    }

    public override string ElementType => nameof(Diagram);

    public override void Update() => CurrentRepository.Update.Diagram(Diagram);

    public override void Remove() => CurrentRepository.Remove.Diagram(Diagram);

    public override string StereoType
    {
        get => Diagram.Stereotype;
        set => Diagram.Stereotype = value;
    }

    public override string StereoTypeEx
    {
        get => Diagram.StereotypeEx;
        set => Diagram.StereotypeEx = value;
    }
}

internal class ModelElement : TaggedElement
{
    public Element Element { get; }

    public ModelElement(Element element, IExtendedRepository repository) : base(repository)
    {
        Element = element;
        IsEmpty = Element is null || Element.Id < 1;
        if (!IsEmpty)
        {
            Id = Element.Id;
            GuidString = Element.Guid;
            Name = Element.Name;
        }
    }

    public override string ElementType => nameof(Element);

    public override void Update() => CurrentRepository.Update.Element(Element);

    public override void Remove() => CurrentRepository.Remove.Element(Element);

    public override string StereoType
    {
        get => Element.Stereotype;
        set => Element.Stereotype = value;
    }

    public override string StereoTypeEx
    {
        get => Element.StereotypeEx;
        set => Element.StereotypeEx = value;
    }
}

/// <summary>
/// Provides additional functionality to elements that can have a stereotype applied to them.
/// </summary>
internal abstract class TaggedElement
{
    public abstract string ElementType { get; }
    /// <summary>
    /// Shared by subclasses for lookups while building names and for persisting or deleting the
    /// wrapped object.
    /// </summary>
    protected readonly IExtendedRepository CurrentRepository;
    private string _name = string.Empty;
    /// <summary>
    /// -1 marks an id never taken from a wrapped object, which is what empty wrappers keep.
    /// </summary>
    private int _id = -1;
    private string _guidString = string.Empty;
    private bool _isEmpty;
    private string _stereoType;
    private string _stereoTypeEx;
    private static readonly Logger log = LogManager.GetCurrentClassLogger();

    protected TaggedElement(IExtendedRepository repository)
    {
        CurrentRepository = repository;
    }

    /// <summary>
    /// Returns null for any object type other than package, element or connector, diagrams
    /// included, so callers must check the result. For a package it loads both the package and its
    /// element form, because package stereotypes are read and written on that element.
    /// </summary>
    public static TaggedElement From(GuidItem guidItem, IExtendedRepository repository)
    {
        return guidItem.ObjType switch
        {
            ObjectType.otPackage => new PackageElement(repository.GetPackageByGuid(guidItem.Guid, false), repository.GetElementFor(guidItem, true), repository),
            ObjectType.otElement => new ModelElement(repository.GetElementByGuid(guidItem.Guid, true), repository),
            ObjectType.otConnector => new ConnectorElement(repository.GetConnectorByGuid(guidItem.Guid), repository),
            _ => null
        };
    }

    public abstract void Update();
    public abstract void Remove();

    public virtual string StereoType
    {
        get => _stereoType;
        set => _stereoType = value;
    }

    public virtual string StereoTypeEx
    {
        get => _stereoTypeEx;
        set => _stereoTypeEx = value;
    }

    public bool IsEmpty
    {
        get => _isEmpty;
        protected set => _isEmpty = value;
    }

    public virtual string Name
    {
        get => _name;
        protected set => _name = value;
    }

    public virtual int Id
    {
        get => _id;
        protected set => _id = value;
    }

    public virtual string GuidString
    {
        get => _guidString;
        protected set => _guidString = value;
    }

    /// <summary>
    /// Checks whether the element has the given stereotype.
    /// </summary>
    public bool HasStereotype(string stereotype)
    {
        // Matching is a case-insensitive substring test, so "Req" also matches "Requirement". When
        // StereoType is null or empty the result is false without looking at StereoTypeEx.
        return !string.IsNullOrEmpty(StereoType) && (StereoType.Contains(stereotype, StringComparison.InvariantCultureIgnoreCase) ||
                                                    StereoTypeEx.Contains(stereotype, StringComparison.InvariantCultureIgnoreCase));
    }
    
    /// <summary>
    /// Removes a stereotype from the element and updates the model with the change
    /// </summary>
    public bool RemoveStereotype(string stereotype)
    {
        try
        {
            // Splits the comma list, drops empty entries, and removes every case-insensitive
            // match; for example "A,b,B" with "b" leaves ["A"].
            var stereotypes =
                StereoTypeEx.Split(",", StringSplitOptions.RemoveEmptyEntries).Where(f => f.Equals(stereotype, StringComparison.InvariantCultureIgnoreCase) is false).ToList();
            StereoTypeEx = string.Join(',', stereotypes);
            // The primary stereotype is replaced only on an exact, case-sensitive match; it
            // becomes the first remaining entry, or "" when none remain.
            if (StereoType == stereotype) StereoType = StereoType = stereotypes.Any() ? stereotypes[0] : "";
            // If Update throws, the catch logs and returns false, but the in-memory stereotype
            // edits above stay applied.
            Update();
            return true;
        }
        catch (Exception ex)
        {
            log.Error(ex, $"Error Removing Sterotype '{stereotype}' from {ElementType} '{Name}' ID:{Id}");
            return false;
        }
    }
}

internal class PackageElement : TaggedElement
{
    public MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package Package { get; }
    public Element Element { get; }

    public PackageElement(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package package, Element element, IExtendedRepository repository) : base(repository)
    {
        Package = package;
        Element = element;
        IsEmpty = Package is null || Package.Id < 1;
        if (!IsEmpty)
        {
            Id = Package.Id;
            GuidString = Package.Guid;
            // A package's name comes from its element form and is empty when that element was not
            // found.
            Name = Element?.Name ?? string.Empty;
        }
    }

    public override string ElementType => nameof(Package);

    /// <summary>
    /// Persists the element rather than the package, because StereoType and StereoTypeEx below read
    /// and write Element; Remove, by contrast, deletes the package itself.
    /// </summary>
    public override void Update() => CurrentRepository.Update.Element(Element);

    public override void Remove() => CurrentRepository.Remove.Package(Package);

    public override string StereoType
    {
        get => Element.Stereotype;
        set => Element.Stereotype = value;
    }

    public override string StereoTypeEx
    {
        get => Element.StereotypeEx;
        set => Element.StereotypeEx = value;
    }
}

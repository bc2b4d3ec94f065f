using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace MelteBex.Components.EAAddinFramework.Contracts.Types
{
    /// <summary>EA's object types, with EA's values.</summary>
    public enum ObjectType
    {
        otNone = 0,
        otElement = 4,
        otPackage = 5,
        otConnector = 7,
        otDiagram = 8,
        otAttribute = 23,
        otMethod = 24
    }

    /// <summary>Id and GUID shared by every repository object.</summary>
    public interface IEABaseObj
    {
        int Id { get; }

        string Guid { get; }
    }

    /// <summary>An object carrying tagged values.</summary>
    public interface ITaggedObject
    {
        List<TaggedValue> TaggedValues { get; }
    }

    /// <summary>Reference to a repository object by GUID and type; equal when both are equal.</summary>
    public record GuidItem
    {
        public string Guid { get; set; }

        public ObjectType ObjType { get; set; }
    }

    /// <summary>The GUID references of a child collection; filled only when a lookup asks for collections.</summary>
    public class GuidItems
    {
        public List<GuidItem> Items { get; set; } = new();
    }

    /// <summary>The item EA reports as the context item.</summary>
    public class ContextItem
    {
        public string Guid { get; set; }

        public ObjectType ObjectType { get; set; }
    }

    public class TaggedValue
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Notes { get; set; }

        /// <summary>True for the answer of a tag that was not created.</summary>
        [JsonIgnore]
        public bool IsEmpty => string.IsNullOrEmpty(Name);
    }

    public class Element : IEABaseObj, ITaggedObject
    {
        public int Id { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }

        public int PackageID { get; set; }

        /// <summary>Id of the owning element, 0 for an element directly in its package.</summary>
        public int ParentID { get; set; }

        public bool Locked { get; set; }

        public string Stereotype { get; set; }

        /// <summary>All applied stereotypes, comma separated.</summary>
        public string StereotypeEx { get; set; }

        public List<TaggedValue> TaggedValues { get; set; } = new();

        public GuidItems Elements { get; set; } = new();

        public GuidItems Diagrams { get; set; } = new();

        public GuidItems Connectors { get; set; } = new();
    }

    public class Diagram : IEABaseObj
    {
        public int Id { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }

        public int PackageID { get; set; }

        public string Stereotype { get; set; }

        /// <summary>All applied stereotypes, comma separated.</summary>
        public string StereotypeEx { get; set; }

        /// <summary>Ids of the connectors shown on the diagram.</summary>
        public List<int> DiagramLinks { get; set; } = new();
    }

    public class Connector : IEABaseObj
    {
        public int Id { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }

        public int ClientID { get; set; }

        public int SupplierID { get; set; }

        public string Stereotype { get; set; }

        /// <summary>All applied stereotypes, comma separated.</summary>
        public string StereotypeEx { get; set; }
    }

    public class Attribute : IEABaseObj
    {
        public int Id { get; set; }

        public string Guid { get; set; }
    }

    public class Method : IEABaseObj
    {
        public int Id { get; set; }

        public string Guid { get; set; }
    }

    /// <summary>One repository object of any kind: exactly one of the kind properties is set.</summary>
    public class EAObject
    {
        public enum ObjOneofCase
        {
            None = 0,
            Attribute,
            Element,
            Diagram,
            Package,
            Method,
            Connector
        }

        public Attribute Attribute { get; set; }

        public Element Element { get; set; }

        public Diagram Diagram { get; set; }

        public Repository.Package Package { get; set; }

        public Method Method { get; set; }

        public Connector Connector { get; set; }

        [JsonIgnore]
        public ObjOneofCase ObjCase =>
            Attribute != null ? ObjOneofCase.Attribute :
            Element != null ? ObjOneofCase.Element :
            Diagram != null ? ObjOneofCase.Diagram :
            Package != null ? ObjOneofCase.Package :
            Method != null ? ObjOneofCase.Method :
            Connector != null ? ObjOneofCase.Connector : ObjOneofCase.None;

        /// <summary>The set kind as an object.</summary>
        [JsonIgnore]
        public object IdentifiableObj => (object)Attribute ?? (object)Element ?? (object)Diagram ?? (object)Package ?? (object)Method ?? Connector;
    }
}

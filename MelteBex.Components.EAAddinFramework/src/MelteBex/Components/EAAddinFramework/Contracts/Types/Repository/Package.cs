namespace MelteBex.Components.EAAddinFramework.Contracts.Types.Repository
{
    public class Package : IEABaseObj
    {
        public int Id { get; set; }

        public string Guid { get; set; }

        public string Name { get; set; }

        /// <summary>Id of the parent package; 0 for a model root.</summary>
        public int ParentID { get; set; }

        public bool IsModel { get; set; }

        /// <summary>The package's own element, which carries its tagged values and stereotypes.</summary>
        public GuidItem Element { get; set; }

        public GuidItems Packages { get; set; } = new();

        public GuidItems Elements { get; set; } = new();

        public GuidItems Diagrams { get; set; } = new();

        public GuidItem ToGuidItem() => new() { Guid = Guid, ObjType = ObjectType.otPackage };
    }
}

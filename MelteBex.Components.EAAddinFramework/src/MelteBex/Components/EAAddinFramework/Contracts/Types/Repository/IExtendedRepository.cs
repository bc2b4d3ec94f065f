namespace MelteBex.Components.EAAddinFramework.Contracts.Types.Repository
{
    /// <summary>
    /// EA's repository as the add-in sees it. On the add-in's side every call is forwarded to EA's process. A bool argument of a
    /// lookup asks for the child collections (Packages, Elements, Diagrams, Connectors); tagged values always come along.
    /// </summary>
    public interface IExtendedRepository
    {
        IRepositoryAdd Add { get; }

        IRepositoryUpdate Update { get; }

        IRepositoryRemove Remove { get; }

        EAObject GetTreeSelectedObject();

        EAObject GetTreeSelectedObject(bool withCollection);

        EAObject GetTreeSelectedObject(AnswerOptions options);

        /// <summary>The selected package, or the package of the selected element or diagram.</summary>
        Package GetTreeSelectedPackage();

        Package GetTreeSelectedPackage(AnswerOptions options);

        Diagram GetCurrentDiagram(bool withCollection);

        /// <summary>Selects the object in EA's project browser; false when the GUID is unknown.</summary>
        bool ShowInProjectView(string guid);

        void ReloadPackage(int packageId);

        void ReloadDiagram(int diagramId);

        void RefreshOpenDiagrams(bool fullReload);

        Element GetElementFor(GuidItem item, bool withCollection = false);

        Package GetPackageById(int id, bool withCollection = false);

        Package GetPackageByGuid(string guid, bool withCollection);

        Element GetElementByGuid(string guid, bool withCollection);

        Element GetElementById(int id, bool withCollection = false);

        Connector GetConnectorByGuid(string guid);

        Connector GetConnectorById(int id);

        Attribute GetAttributeByGuid(string guid);

        Method GetMethodByGuid(string guid);

        EAObject GetObjByGuid(string guid, bool withCollection = false);

        bool AnyUnsavedDiagram();

        void SaveAllDiagrams();

        void CreateOutputTab(string tab);

        void ClearOutput(string tab);

        void EnsureOutputVisible(string tab);

        void WriteOutput(string tab, string text, int id);

        /// <summary>EA's connection string: a file path, or for a DBMS model "name --- DBType=n;Connect=...".</summary>
        string GetConnectionString();

        /// <summary>EA writes the diagram's image to the file.</summary>
        bool PutDiagramImageToFile(string diagramGuid, string file);

        long? GetEAhWnd();

        string GetLibraryVersion();

        string GetEAEdition();

        string GetEAEditionEx();
    }

    public interface IRepositoryAdd
    {
        /// <summary>Adds a tagged value to the object with the GUID; an empty tag when the object is unknown.</summary>
        TaggedValue TaggedValue(string ownerGuid, ObjectType ownerType, string name, string value);
    }

    public interface IRepositoryUpdate
    {
        /// <summary>Writes name, stereotypes and tagged values.</summary>
        void Element(Element element);

        void Connector(Connector connector);

        void Diagram(Diagram diagram);

        void TaggedValue(Element element, string name, string value, string notes);

        void TaggedValue(Element element, TaggedValue taggedValue, string name, string value, string notes);
    }

    public interface IRepositoryRemove
    {
        void Element(Element element);

        void Connector(Connector connector);

        void Package(Package package);

        void Diagram(Diagram diagram);
    }
}

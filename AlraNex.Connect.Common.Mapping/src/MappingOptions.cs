namespace AlraNex.Connect.Common.Mapping
{
  using System;
  using System.Text;

  /// <summary>
  /// Holds the tag names and mapping XML for one connector; only the public constructor can build
  /// it, so MappingString is always set.
  /// </summary>
  public class MappingOptions : IMappingOptions
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MappingOptions"/> class
    /// </summary>
    /// <param name="mappingNamespace">The namespace the MapID/MapName elements are located in</param>
    /// <param name="externalTypeTag">Name of the InfoTag which contains the source object type</param>
    /// <param name="externalIdTag">Name of the InfoTag which contains the source object Id</param>
    /// <param name="createdByIdentifier">Unique identifier for the tool which creates the objects</param>
    public MappingOptions(string mappingString, string mappingNamespace, string externalTypeTag, string externalIdTag, string createdByIdentifier, string fieldReferencePrefix = "")
      : this(mappingNamespace, externalTypeTag, externalIdTag, createdByIdentifier)
    {
      // Set after the chained constructor so the caller's prefix replaces the empty default set
      // there.
      this.MappingString = mappingString;
      this.FieldReferencePrefix = fieldReferencePrefix;
    }

    private MappingOptions(string mappingNamespace, string externalTypeTag, string externalIdTag, string createdByIdentifier)
    {
      // The namespace and both tag names are required and throw when null; createdByIdentifier and
      // the mapping string may be null.
      this.MappingNamespace = mappingNamespace ?? throw new ArgumentNullException("mappingNamespace");
      this.ExternalTypeTag = externalTypeTag ?? throw new ArgumentNullException("externalTypeTag");
      this.ExternalIdTag = externalIdTag ?? throw new ArgumentNullException("externalIdTag");
      // Default for the private path; the public constructor overwrites it, and its parameter
      // defaults to empty as well.
      this.FieldReferencePrefix = string.Empty;
      this.CreatedByIdentifier = createdByIdentifier;
    }

    /// <summary>
    /// The namespace the MapID/MapName elements are located in
    /// </summary>
    public string MappingNamespace { get; private set; }

    /// <summary>
    /// Name of the infoTag where the type of the source object is stored
    /// </summary>
    public string ExternalTypeTag { get; private set; }

    /// <summary>
    /// Name of the infoTag where the ID of the source object is stored
    /// </summary>
    public string ExternalIdTag { get; private set; }


    /// <summary>
    /// Identifier to find the created data
    /// </summary>
    public string CreatedByIdentifier { get; private set; }


    /// <summary>
    /// For UML Attribute Import matching
    /// The prefix used for own matching (use this to create additional matching field for validation without doublicate object creation)
    /// </summary>
    public string FieldReferencePrefix { get; private set; }

    /// <summary>
    /// For UML Attribute Import matching
    /// Defines root object of the model, while report nodes are matched
    /// </summary>
    public string RootObjectType { get; private set; }

    /// <summary>
    /// The xml representation of the complete mapping options
    /// </summary>
    public string MappingString { get; private set; }

    /// <summary>
    /// Lists the options and then the raw mapping XML; RootObjectType is not included.
    /// </summary>
    public override string ToString()
    {
      StringBuilder result = new StringBuilder();
      result.AppendLine("** MapperOptions");
      // Uses "\n" explicitly, while AppendLine uses the platform newline, so line endings may mix
      // on Windows.
      result.AppendFormat("MappingNamespace:     '{0}'\n", this.MappingNamespace);
      result.AppendFormat("ExternalIdTag:        '{0}'\n", this.ExternalIdTag);
      result.AppendFormat("ExternalTypeTag:      '{0}'\n", this.ExternalTypeTag);
      result.AppendFormat("CreatedByIdentifier:  '{0}'\n", this.CreatedByIdentifier);
      result.AppendFormat("FieldReferencePrefix: '{0}'\n", this.FieldReferencePrefix);
      result.AppendLine();
      result.AppendLine("** Mapping");
      result.AppendLine(MappingString);
      result.AppendLine();
      return result.ToString();
    }
  }
}

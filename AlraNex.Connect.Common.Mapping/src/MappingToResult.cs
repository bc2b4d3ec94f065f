namespace AlraNex.Connect.Common.Mapping
{
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;

  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public record MappingToResult
  {
    /// Defines wheter element should be created or updated
    public bool Exists { get; set; }

    /// UML type of entity which should be created
    public string UmlType { get; set; }

    /// Stereotypes which should be applied on the entity
    public IEnumerable<string> Stereotypes { get; set; }

    /// Mapping Information how to update the entity
    public IEnumerable<PropertyItem> PropertyMappings { get; set; }

    /// Unload Target Link field (used for import and generation)
    public string LinkField { get; set; }

    /// Defines whether LinkField is the source of relation or target
    public bool LinkIsReversed { get; set; }

    /// The Matching Information that led to this mapping information
    public MatchingRule UsedMatchingRule { get; internal set; }

    /// <summary>
    /// Starts text and sequences empty so callers can join and count them without null checks;
    /// UsedMatchingRule stays null until set inside the assembly.
    /// </summary>
    public MappingToResult()
    {
      this.UmlType = string.Empty;
      this.Stereotypes = Enumerable.Empty<string>();
      this.PropertyMappings = Enumerable.Empty<PropertyItem>();
      this.LinkField = string.Empty;
    }

    /// <summary>
    /// Enumerates PropertyMappings to count it, so a lazy sequence is evaluated each time this is
    /// shown.
    /// </summary>
    private string DebuggerDisplay =>
        $"LinkField={LinkField}{(this.LinkIsReversed ? " (Reversed)" : "")}, UmlType={this.UmlType}, Stereotypes=[{string.Join(",", this.Stereotypes)}], PropertyMappings.Count={PropertyMappings.Count()}";
  }
}

namespace MelteBex.DataModels.MyUml.DiagramInterchange;

/// <summary>
/// The kinds of diagram; the names are the diagram-type strings of the mapping schema (meta info "Diagram_Type"), except
/// <see cref="UseCaseDiagram"/>, which the schema writes "Use Case".
/// </summary>
public enum DiagramTypes
{
    Logical,
    UseCaseDiagram,
    Component,
    Deployment,
    Activity,
    Statechart,
    Sequence,
    Collaboration,
    Analysis,
    Custom,
    Object,
    Package,
    CompositeStructure,
    Timing,
    InteractionOverview,
    Requirements,
    DomainModelDiagram,
}

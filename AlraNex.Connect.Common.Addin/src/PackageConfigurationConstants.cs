/// <summary>
/// Exposes fixed string names; each property returns its own name, except Mapping, which returns
/// "mapping".
/// </summary>
internal class PackageConfigurationConstants
{
    public string Logs => nameof(Logs);

    public string Licenses => nameof(Licenses);

    public string MelteBex => nameof(MelteBex);

    public string Mapping => "mapping";

    public string DiagramImages => nameof(DiagramImages);
}

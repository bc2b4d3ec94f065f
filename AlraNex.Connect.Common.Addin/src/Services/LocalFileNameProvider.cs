/*
 * Supplies local file names for the add-in: the user settings name is fixed, the diagnostic log
 * name is built from the connector id, and the export and import mapping names stay null unless a
 * derived class sets them through the protected setters.
 */
using AlraNex.Connect.Common.Addin.Services.Contracts;

namespace AlraNex.Connect.Common.Addin.Services;

public abstract class LocalFileNameProvider : IFileNameProvider
{
    private string _rlmDiagnosticLog;
    private string _exportMapping;
    private string _importMapping;

    public LocalFileNameProvider(INameAndLinkService nameAndLinkService)
    {
        // For connector id "Demo" this gives "AlraNex.Connect.Demo.RLM_Diagnostics.log"; derived
        // classes may replace it.
        this.RlmDiagnosticLog = "AlraNex.Connect." + nameAndLinkService.ConnectorId + ".RLM_Diagnostics.log";
    }

    public string UserSettings => "config.json";

    public string RlmDiagnosticLog
    {
        get => _rlmDiagnosticLog;
        protected set => _rlmDiagnosticLog = value;
    }

    public string ExportMapping
    {
        get => _exportMapping;
        protected set => _exportMapping = value;
    }

    public string ImportMapping
    {
        get => _importMapping;
        protected set => _importMapping = value;
    }
}

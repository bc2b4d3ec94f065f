/*
 * Creates DiagramImage objects from the API settings, so callers pass only the diagram guid; null
 * settings throw at construction.
 */
using AlraNex.Connect.Common.Settings;
using System;

namespace AlraNex.Connect.Common.ApiConnector.Diagrams;

public class DiagramImageService
{
    private readonly IApiSetting _serverSettings;

    public DiagramImageService(IApiSetting serverSettings)
    {
        ArgumentNullException.ThrowIfNull(serverSettings, nameof(serverSettings));
        _serverSettings = serverSettings;
    }

    public DiagramImage GetImage(string diagramGuid)
    {
        return new DiagramImage(_serverSettings.PathToDiagramImages, _serverSettings.DiagramFileExtension, diagramGuid);
    }
}

/*
 * Exports diagrams from the EA repository as image files in the diagram images folder and raises
 * ImageSaved for each file written. ExtractDiagramsAsync walks the created and then the updated
 * diagram GUIDs one at a time, looks each one up on a pool thread, and hands found diagrams to the
 * export routine. That routine has EA write a temporary image, then either re-encodes it with
 * SkiaSharp or copies it to the final name, depending on the encoding setting and the configured
 * extension. CleanupImagesFolder prepares the folder by creating or emptying it.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector.Contract;
using AlraNex.Connect.Common.Settings;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;
using SkiaSharp;

namespace AlraNex.Connect.Common.Addin.Images;

public class DiagramImagesExtractor<TUserSettings, TServerSetting> : IDiagramImagesExtractor where TUserSettings : Settings.UserSettings<TServerSetting>, new() where TServerSetting : class, IServerSetting, new()
{
    private readonly IAppHelperService m_appHelperService;
    private readonly IPathProviderService m_pathProviderService;
    private readonly ISettingsService<TUserSettings, TServerSetting> m_settingsService;

    /// <summary>
    /// Raised once per diagram after its image file has been written; not raised when the diagram
    /// is missing or the export throws.
    /// </summary>
    public event EventHandler<ImageSavedArgs> ImageSaved;

    protected virtual void OnImageSaved(ImageSavedArgs e)
    {
        ImageSaved?.Invoke(this, e);
    }

    public DiagramImagesExtractor(IAppHelperService appHelperService, IPathProviderService pathProviderService, ISettingsService<TUserSettings, TServerSetting> settingsService)
    {
        m_appHelperService = appHelperService;
        m_pathProviderService = pathProviderService;
        m_settingsService = settingsService;
    }

    private string ResolveDiagramImageFileExtension(string extension)
    {
        try
        {
            if (string.IsNullOrEmpty(m_settingsService.Settings.DiagramImageFileExtension))
            {
                return "png";
            }

            // remove the "." in case the user has entered this character with the extension
            return extension.StartsWith(".")
                ? extension.Substring(1)
                : extension;
        }
        catch (Exception ex)
        {
            Logger.Warn(ex, "DiagramImageFileExtension incorrect. Using default png format.");
        }

        return "png";
    }

    public async Task ExtractDiagramsAsync(IDiagramChanges diagramChanges, CancellationToken cancellationToken)
    {
        Logger.Info(@"DiagramEncodingEnabled: " + m_settingsService.Settings.DiagramEncodingEnabled);
        Logger.Info(@"DiagramImageFileExtension: " + m_settingsService.Settings.DiagramImageFileExtension);

        // Each diagram is awaited before the next starts, so exports run one after another; an
        // exception from one ends the whole call and leaves the remaining diagrams unexported.
        foreach (string id in diagramChanges.Created)
        {
            await SaveDiagramToDiskAsync(id, cancellationToken);
        }

        foreach (string id in diagramChanges.Updated)
        {
            await SaveDiagramToDiskAsync(id, cancellationToken);
        }
    }

    private async Task SaveDiagramToDiskAsync(string diagramGuid, CancellationToken cancellationToken)
    {
        MelteBex.Components.EAAddinFramework.Contracts.Types.Diagram? diagram = await GetDiagramAsync(diagramGuid);

        // A GUID that does not resolve to a diagram is only logged, so the loop goes on with the
        // next one.
        if (diagram == null)
        {
            Logger.Error(@"Diagram not found in EA repository: {0}", diagramGuid);
        }
        else
        {
            await SaveDiagramToDiskAsync(diagram.Guid, diagram.Id, cancellationToken);
        }
    }

    private async Task<MelteBex.Components.EAAddinFramework.Contracts.Types.Diagram?> GetDiagramAsync(string diagramGuid)
    {
        // The lambda returns a Task, which Task.Run unwraps, so callers get the diagram or null
        // directly; a repository object of any other kind yields null.
        return await Task.Run(() =>
        {
            MelteBex.Components.EAAddinFramework.Contracts.Types.EAObject repositoryObject = m_appHelperService.EaRepository.GetObjByGuid(diagramGuid);
            if (repositoryObject.ObjCase != MelteBex.Components.EAAddinFramework.Contracts.Types.EAObject.ObjOneofCase.Diagram)
            {
                return Task.FromResult<MelteBex.Components.EAAddinFramework.Contracts.Types.Diagram?>(null);
            }

            return Task.FromResult<MelteBex.Components.EAAddinFramework.Contracts.Types.Diagram?>(repositoryObject.Diagram);
        });
    }

    private async Task SaveDiagramToDiskAsync(string diagramGuid, int diagramId, CancellationToken cancellationToken)
    {
        // Cancellation is checked only here, once per diagram before its export begins; an export
        // already running is not interrupted.
        cancellationToken.ThrowIfCancellationRequested();

        string filename = GetImageFilename(diagramGuid);

        async Task Action()
        {
            // The temporary file shares the folder and extension, e.g. '{guid}_ea.png' beside
            // '{guid}.png' when the extension setting is 'png'.
            string tmpFilename = GetImageFilename(diagramGuid + "_ea");

            try
            {
                // Both files are removed first so the File.Exists check below can only see an
                // image written by this export, and so the final file is written fresh rather than
                // over old contents.
                DeleteImageFileIfExists(tmpFilename);
                DeleteImageFileIfExists(filename);

                m_appHelperService.EaRepository.PutDiagramImageToFile(diagramGuid, tmpFilename);

                if (!File.Exists(tmpFilename))
                {
                    throw new ConnectorException($"No diagram image exported by EA (file format: {m_settingsService.Settings.DiagramImageFileExtension})");
                }

                // With encoding off, EA's exported bytes are copied unchanged under the final
                // name.
                if (m_settingsService.Settings.DiagramEncodingEnabled)
                {
                    bool encodeImage = false;
                    SKEncodedImageFormat resultFormat = SKEncodedImageFormat.Png;

                    // 'jpg' needs its own case because the SkiaSharp format is named Jpeg, and
                    // 'bmp' is always copied as exported. Any other extension is matched
                    // case-insensitively against the SkiaSharp format names, e.g. 'webp' gives
                    // Webp; an extension with no matching name is copied unencoded.
                    switch (m_settingsService.Settings.DiagramImageFileExtension.ToLower())
                    {
                        case "jpg":
                            resultFormat = SKEncodedImageFormat.Jpeg;
                            encodeImage = true;
                            break;
                        case "bmp":
                            encodeImage = false;
                            break;
                        default:
                            // check any other image type (format determined by skia)
                            if (Enum.TryParse(m_settingsService.Settings.DiagramImageFileExtension, true, out resultFormat))
                            {
                                // parse succeeded
                                encodeImage = true;
                            }
                            else
                            {
                                // dont encode
                                Logger.Warn($"SaveDiagramToDiskAsync({Path.GetFileName(filename)}) - cannot resolve image format for extension '{m_settingsService.Settings.DiagramImageFileExtension}', diagram will not be encoded.");
                            }

                            break;
                    }

                    if (encodeImage)
                    {
                        using (SKBitmap bitmap = SKBitmap.Decode(tmpFilename))
                        {
                            // Quality 100 is the highest setting; Encode returns null when
                            // SkiaSharp cannot write the chosen format, and then the raw export is
                            // copied instead.
                            SKData? encodeResult = SKImage.FromBitmap(bitmap).Encode(resultFormat, 100);
                            if (encodeResult == null)
                            {
                                Logger.Warn($"SaveDiagramToDiskAsync({Path.GetFileName(filename)}) - cannot save encoded image for extension '{m_settingsService.Settings.DiagramImageFileExtension}', fall back to exported ea file.");
                                File.Copy(tmpFilename, filename, true); // fallback
                            }
                            else
                            {
                                using FileStream output = File.OpenWrite(filename);
                                encodeResult.SaveTo(output);
                            }
                        }
                    }
                    else
                    {
                        File.Copy(tmpFilename, filename, true);
                    }
                }
                else
                {
                    File.Copy(tmpFilename, filename, true);
                }
            }
            finally
            {
                // The temporary export is removed whether the copy or encoding succeeded or threw.
                DeleteImageFileIfExists(tmpFilename);
            }
        }

        // File and repository work runs on a pool thread, and the event below is raised only after
        // that work finished without throwing.
        await Task.Run(Action);
        OnImageSaved(new ImageSavedArgs(diagramId, filename));
    }

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public void CleanupImagesFolder()
    {
        Logger.Info($@"CleanupImagesFolder() - delete folder content: '{m_pathProviderService.DiagramImagesFolder}'");

        var directoryInfo = new DirectoryInfo(m_pathProviderService.DiagramImagesFolder);

        // A missing folder is created; an existing one is emptied of all files and subfolders
        // while the folder itself is kept.
        if (!directoryInfo.Exists)
        {
            Directory.CreateDirectory(m_pathProviderService.DiagramImagesFolder);
        }
        else
        {
            foreach (var file in directoryInfo.GetFiles()) file.Delete();
            foreach (var subDirectory in directoryInfo.GetDirectories()) subDirectory.Delete(true);
        }
    }

    internal static void DeleteImageFileIfExists(string filename)
    {
        if (File.Exists(filename))
        {
            File.Delete(filename);
        }
    }

    private string GetImageFilename(string diagramGuid)
    {
        // Builds '{guid}.{extension}' from the extension setting as stored, so the same GUID
        // always maps to the same path and a later export replaces the earlier file.
        return Path.Combine(m_pathProviderService.DiagramImagesFolder, $"{diagramGuid}.{m_settingsService.Settings.DiagramImageFileExtension}");
    }
}

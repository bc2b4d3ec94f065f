/*
 * Pushes a diagram's image to the Codebeamer work item it belongs to and records it in that item's
 * description. The diagram's intermediate id is resolved to a Codebeamer id and the tracker item
 * is loaded. Only if the diagram is linked to that item is its image file compared with the item's
 * attachments and uploaded when missing or changed. A description parser, cached per work item id,
 * then records the attachment and text, and the item is updated only when the parser reports a
 * change.
 */
using System.Diagnostics;
using Flurl.Http;
using Flurl.Http.Configuration;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Description;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
    {
        #region diagram
        
        protected async Task ExecuteDiagramImageUpdateAsync(IWriteTask diagramWriteTask, IReaderData<int> readerData)
        {
            // Timing starts before the try so the exit log in the finally block always reports a
            // duration.
            var stopWatch = Stopwatch.StartNew();

            try
            {
                _logger.Info($"{nameof(ExecuteDiagramImageUpdateAsync)}() - entering...");

                TrackerItem workItem = null;

                (int externalId, IEnumerable<string> allProjectIds) = await GetCbIdAsync(diagramWriteTask.IntermediateObjectGuid.Id, readerData).ConfigureAwait(false);

                // A non-positive id skips the load, leaving the work item null so the error below
                // is thrown.
                if (externalId > 0)
                {
                    workItem = await LoadTrackerItemAsync(externalId).ConfigureAwait(false);
                }

                if (workItem == null)
                {
                    var message = $"Workitem of diagram '{diagramWriteTask.IntermediateObjectGuid}' doesn't exist.";
                    _logger.Error(message);
                    // The exception is not caught in this method, but the finally block still logs
                    // the exit.
                    throw new ApiConnectorException(message);
                }

                bool isDiagramLinkedToWorkItem = await IsDiagramImageLinkedAsync(externalId, diagramWriteTask.IntermediateObjectGuid.Id, workItem.Name, workItem.TypeName);

                // An unlinked diagram ends the method with no upload, description change or
                // property flag.
                if (isDiagramLinkedToWorkItem)
                {
                    var diagramGuid = _diagramImageService.GetImage(diagramWriteTask.IntermediateObjectGuid.Id);
                    if (!diagramGuid.FileExists)
                    {
                        _logger.Warn($"{nameof(ExecuteDiagramImageUpdateAsync)}() - Diagram image file '{diagramGuid.FilePath}' not found for workitem id '{workItem.Id}' - no image uploaded.");
                        // A missing file returns quietly with a warning instead of throwing.
                        return;
                    }

                    // Without a diagram-name property, the work item's name is used as the key
                    // passed to the item update.
                    var descriptionKey = diagramWriteTask.GetIntermediateProperties().FirstOrDefault(IsDiagramName)?.Value ?? workItem.Name;
                    var descriptionValue = diagramWriteTask.GetIntermediateProperties().FirstOrDefault(IsDiagramDescription)?.Value;
                    // The first property whose name contains "date" in any case wins, so a name
                    // like "LastUpdate" matches too.
                    var creationDate = (diagramWriteTask.GetIntermediateProperties().FirstOrDefault(p => p.Name.Contains("date", StringComparison.OrdinalIgnoreCase))?.Value).ToDate();

                    // A cached parser is reused for later diagrams of the same item, so this
                    // task's description value only seeds a new parser.
                    if (!TryGetDescriptionParsersByExternalId(workItem.Id, out var descriptionParser))
                    {
                        descriptionParser = new CodebeamerDescriptionParser(descriptionValue);
                        AddDescriptionParsersByExternalId(workItem.Id, descriptionParser);
                    }

                    IOpenApiConfiguration openApiConfiguration = await _authenticationProvider.GetOpenApiConfigurationAsync();
                    var trackerItemsAttachmentApi = new TrackerItemsAttachmentApi(openApiConfiguration);

                    AttachmentSearchResult result = await ApiCall.ExecuteAsync(async () => await trackerItemsAttachmentApi.GetTrackerItemAttachmentsAsync(workItem.Id).ConfigureAwait(false));

                    // Only the file-name part of the path is compared, so "C:\img\abc.png" matches
                    // an attachment named "abc.png".
                    var attachment = result.Attachments.FirstOrDefault(a => string.Equals(a.Name, System.IO.Path.GetFileName(diagramGuid.FilePath), StringComparison.OrdinalIgnoreCase));
                    // An upload happens when no attachment has that name or its SHA-512 differs
                    // from the local hash, compared case-insensitively.
                    if (attachment == null || !attachment.Sha512.Equals(diagramGuid.Hash, StringComparison.OrdinalIgnoreCase))
                    {
                        // Upload failures are logged and end this diagram's update, so the
                        // description update and the property flag below do not run.
                        try
                        {
                            // delete potential old reference
                            foreach (var attachmentOfDiagram in result.Attachments.Where(attachment => attachment.Name.StartsWith(diagramGuid.DiagramGuid)))
                            {
                                await ApiCall.ExecuteAsync(async () => await trackerItemsAttachmentApi.DeleteTrackerItemAttachmentAsync(workItem.Id, attachmentOfDiagram.Id).ConfigureAwait(false)).ConfigureAwait(false);
                            }

                            // https://codebeamer.com/cb/wiki/929096
                            _logger.Debug($"Create/update attachment of diagram image '{diagramGuid.DiagramGuid}' for Item '{workItem.Id}");
                            // The stream stays open until the end of the try block, which covers
                            // the upload, and other processes may still read the file.
                            using var fileStream = new System.IO.FileStream(diagramGuid.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                            _ = await ApiCall.ExecuteAsync(async () => await trackerItemsAttachmentApi.UploadTrackerItemAttachmentAsync(workItem.Id, fileStream).ConfigureAwait(false)).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            _logger.Error(e, $"Failed to upload diagram referenced by {workItem.Id}");
                            return;
                        }
                    }
                    bool somethingUpdated = false;

                    // With no description property on the task, the parser's current text is kept.
                    descriptionValue ??= descriptionParser.DescriptionText;
                    // Because `|=` evaluates its right side every time, both parser calls run even
                    // when the first one already reports a change.
                    somethingUpdated |= descriptionParser.CreateUpdateAttachment(diagramGuid.DiagramGuid, creationDate, diagramGuid.Hash, diagramGuid.DiagramGuid, "", System.IO.Path.GetExtension(diagramGuid.FilePath));
                    somethingUpdated |= descriptionParser.UpdateDescriptionText(descriptionValue);
                    if (somethingUpdated)
                    {
                        _logger.Debug($"Updating Description of Item '{workItem.Id}'");
                        await UpdateTrackerItemAsync(workItem.Id, diagramWriteTask.IntermediateObjectGuid.Id, descriptionKey, workItem.TypeName, descriptionParser.GenerateDescriptionValue()).ConfigureAwait(false);
                    }

                    // This is reached on every linked diagram whose image upload did not fail.
                    _ = await SetDiagramPropertyAsync(externalId, diagramWriteTask.IntermediateObjectGuid.Id);
                }
            }
            finally
            {
                // The elapsed time is shown with two decimals, so 1.234 seconds appears as
                // "1.23s".
                _logger.Info($"{nameof(ExecuteDiagramImageUpdateAsync)}() - exit ({stopWatch.Elapsed.TotalSeconds:0.00}s).");
            }
        }
        
        #endregion diagram
    }
}

using AlraNex.Connect.Common.Addin.Images;
using AlraNex.Connect.Common.ApiConnector.Contract;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Defines the contract for services responsible for extracting images from diagrams
/// and cleaning up image resources.
/// </summary>
public interface IDiagramImagesExtractor
{
    /// <summary>
    /// Occurs when an image has been successfully saved.
    /// The event provides access to the saved image data and metadata.
    /// </summary>
    event EventHandler<ImageSavedArgs> ImageSaved;

    /// <summary>
    /// Extracts diagrams from the EA model and creates image files from them asynchronously.
    /// </summary>
    /// <param name="diagramChanges">The diagram changes to extract images from.</param>
    /// <param name="cancellationToken">The cancellation token to cancel the extraction operation.</param>
    /// <returns>A task that represents the asynchronous image extraction operation.</returns>    
    Task ExtractDiagramsAsync(IDiagramChanges diagramChanges, CancellationToken cancellationToken);

    /// <summary>
    /// Cleans up image resources and temporary files created during extraction.
    /// Removes cached image files to free up disk space.
    /// </summary>
    void CleanupImagesFolder();
}

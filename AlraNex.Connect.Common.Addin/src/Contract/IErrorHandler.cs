using System;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Contract;

/// <summary>
/// Defines a contract for handling and displaying errors in a standardized way.
/// </summary>
/// <remarks>This interface abstracts error handling by providing methods for both simple and context-aware error
/// scenarios. Implementations may choose to display errors, log them, or perform other actions as appropriate for the
/// application. Designed for use in asynchronous workflows, all methods return tasks and are suitable for use with
/// modern async/await patterns.</remarks>
public interface IErrorHandler
{
    /// <summary>
    /// Handles an exception by displaying an error message to the user.
    /// </summary>
    /// <remarks>This method ensures that the UI thread is notified of the exception and displays an appropriate
    /// error message. Ensure that the exception is relevant and properly categorized for accurate messaging.</remarks>
    /// <param name="ex">The exception to handle. Cannot be <c>null</c>.</param>
    Task<ErrorHandlerResult> HandleErrorAsync(Exception ex);

    /// <summary>
    /// Displays an error message to the user, including a detailed error description and optional context about the operation.
    /// Used for id detailed error feedback.
    /// </summary>
    /// <remarks>This method ensures that the UI thread is notified of the error and formats the error message
    /// based on the action's result (import or export). If providing a reference to an e.g. external documentation 
    /// article, the link must be well-formed otherwise the dialogue will not render.</remarks>
    /// <param name="ex">The exception that occurred.</param>
    /// <param name="externalId">The identifier of the external resource associated with the operation. Can be an external repository ID, package ID, etc.
    /// Optional.</param>
    /// <param name="isImport">Indicates whether the operation was an import or an export.</param>
    /// <param name="moreInfoLink">An optional link to external documentation or a knowledge base article related to the error. Optional</param>
    Task<ErrorHandlerResult> HandleErrorAsync(Exception ex, string externalId, bool isImport, Uri moreInfoLink = null);
}

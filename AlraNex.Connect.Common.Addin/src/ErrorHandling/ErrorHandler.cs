using System;
using System.Linq;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;

namespace AlraNex.Connect.Common.Addin.ErrorHandling;

/// <summary>
/// Shows an exception to the user as an error box: the messages of all aggregated errors; for an import or export, said
/// which failed, with the link to more information. It writes nothing to the output tab, which is left to the caller.
/// </summary>
public class ErrorHandler(IMessageBoxService messageBoxService) : IErrorHandler
{
    public Task<ErrorHandlerResult> HandleErrorAsync(Exception ex) => ShowAsync(new ErrorHandlerResult(false, GetMessage(ex)));

    public Task<ErrorHandlerResult> HandleErrorAsync(Exception ex, string externalId, bool isImport, Uri moreInfoLink = null) =>
        ShowAsync(new ErrorHandlerResult(false, $"{(isImport ? Resources.ImportErrMsgBody : Resources.ExportErrMsgBody)} {GetMessage(ex)}")
        {
            InfoLink = moreInfoLink
        });

    private async Task<ErrorHandlerResult> ShowAsync(ErrorHandlerResult result)
    {
        await messageBoxService.ShowErrorAsync(result.Message, result.ErrorHeader, result.InfoLink?.ToString() ?? "",
            result.InfoLink == null ? "" : "For more information click here.");
        return result;
    }

    private static string GetMessage(Exception ex) =>
        ex is AggregateException aggregate ? string.Join(Environment.NewLine, aggregate.Flatten().InnerExceptions.Select(e => e.Message)) : ex.Message;
}

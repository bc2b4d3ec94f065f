using System;
using System.Linq;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.Properties;

namespace AlraNex.Connect.Common.Addin.ErrorHandling;

/// <summary>
/// Turns an exception into the message for the user: the messages of all aggregated errors; for an import or export, said
/// which failed, with the link to more information. It writes nothing to the output tab, which is left to the caller.
/// </summary>
public class ErrorHandler : IErrorHandler
{
    public Task<ErrorHandlerResult> HandleErrorAsync(Exception ex) => Task.FromResult(new ErrorHandlerResult(false, GetMessage(ex)));

    public Task<ErrorHandlerResult> HandleErrorAsync(Exception ex, string externalId, bool isImport, Uri moreInfoLink = null) =>
        Task.FromResult(new ErrorHandlerResult(false, $"{(isImport ? Resources.ImportErrMsgBody : Resources.ExportErrMsgBody)} {GetMessage(ex)}")
        {
            InfoLink = moreInfoLink
        });

    private static string GetMessage(Exception ex) =>
        ex is AggregateException aggregate ? string.Join(Environment.NewLine, aggregate.Flatten().InnerExceptions.Select(e => e.Message)) : ex.Message;
}

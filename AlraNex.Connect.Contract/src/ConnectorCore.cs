/*
 * Turns two kinds of pre-run findings into a readable report: integrity problems that the server
 * wrapper finds against the model facade, and errors in the model view. Each check groups its
 * findings into indented text under a resource title. It logs the whole text as one error through
 * the logger given to the constructor, then writes it again line by line through the subclass's
 * OutputWriteLine. Both checks return true only when something was reported.
 */
using static AlraNex.Connect.Common.Connector.Contract.ImportIntegrityCheck;
using AlraNex.Connect.Common.Mapping;
using MelteBex.UniqueMint.Contracts.ErrorHandling;
using NLog;
using System.Text;

namespace AlraNex.Connect.Contract;

public abstract class ConnectorCore<TExternalId>(Logger logger)
{
    protected readonly Logger _logger = logger;

    /// <summary>
    /// Receives each non-empty report line; subclasses decide where it goes.
    /// </summary>
    protected abstract void OutputWriteLine(string line = "");

    protected bool ExternalDataIntegrityProblem(Common.Connector.Contract.IExternalWrapper<TExternalId> serverWrapper, Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper)
    {
        var problems = serverWrapper.IntegrityCheck(eaWrapper.Facade);
        if (!problems.Any())
            return false;

        var data = new StringBuilder();
        // The report nests three levels: matching rule, then problem class name, then each problem
        // instance.
        foreach (var problem in problems.GroupBy(p => p.MatchingRule))
        {
            data.AppendFormat(Resources.ErrorMsg_ExternalDataIntegrity0, problem.Key.ToDisplayString()).AppendLine();
            foreach (var problemType in problem.GroupBy(p => p.GetType().Name))
            {
                // The header is singular or plural by group size: one IncorrectOwner under a rule
                // uses 1A, three use 1B.
                data.AppendFormat((problemType.Count() == 1) ? Resources.ErrorMsg_ExternalDataIntegrity1A : Resources.ErrorMsg_ExternalDataIntegrity1B, problemType.Key).AppendLine();
                foreach (var problemInstance in problemType)
                {
                    data.AppendFormat(Resources.ErrorMsg_ExternalDataIntegrity2, problemInstance.Name, problemInstance.ExternalIdString, problemInstance.Guid).AppendLine();
                    // Only IncorrectOwner and UnsupportedTypeChange add a detail line; other
                    // problem types end at the instance line.
                    if (problemInstance is IncorrectOwner problemInstanceEx)
                    {
                        data.AppendFormat(Resources.ErrorMsg_ExternalDataIntegrity3, problemInstanceEx.OwnerName, problemInstanceEx.OwnerExternalIdString, problemInstanceEx.OwnerGuid, problemInstanceEx.OwnerMatchingRule.ToDisplayString()).AppendLine();
                    }
                    else if (problemInstance is UnsupportedTypeChange problemInstanceTypeChange)
                    {
                        data.AppendFormat(Resources.ErrorMsg_ExternalDataIntegrity4, problemInstanceTypeChange.FromType, problemInstanceTypeChange.ToType).AppendLine();
                    }
                }
                data.AppendLine();
            }
        }
        string fullErrMessage = $"{Resources.ErrorMsgTitle_ExternalDataIntegrity}:{Environment.NewLine}{data.ToString()}{Environment.NewLine}";
        _logger.Error(fullErrMessage);
        // CR and LF are both separators and empty entries are dropped, so a CRLF yields no blank
        // line, and the blank spacer lines appear only in the log, not in the output.
        foreach (var line in fullErrMessage.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            OutputWriteLine(line);
        return true;
    }

    protected bool EaModelErrors(Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper)
    {
        var groupedErrors = eaWrapper.Facade.ModelView.GetModelErrors()
            .GroupedByTypeAndExactError();

        // With no errors, nothing is logged or written.
        if (!groupedErrors.Any())
            return false;

        StringBuilder data = new StringBuilder();
        foreach (var block in groupedErrors)
        {
            data.AppendLine($"{block.Key.Header} - {block.Key.Description}");
            foreach (var error in block)
            {
                data.AppendLine($"\t{error.Key.ErrorMessage} ({error.Key.Category} {error.Key.ErrorCode})");
                // Each inner group holds the identifiers that share one exact error, joined with
                // commas.
                data.AppendLine($"\t\t{string.Join<MelteBex.DataModels.UniqueMint.MetaData.Identifier>(", ", error)}");
            }
            data.AppendLine();
        }

        string fullErrMessage = $"{Resources.ErrorMsgTitle_ModelErrors}:{Environment.NewLine}{data.ToString()}{Environment.NewLine}";
        _logger.Error(fullErrMessage);
        foreach (var line in fullErrMessage.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            OutputWriteLine(line);
        return true;
    }
}

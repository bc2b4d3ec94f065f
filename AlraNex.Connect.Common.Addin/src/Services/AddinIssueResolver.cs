/*
 * Resolves duplicate-GUID sync issues by asking the user once through a dialog question and
 * reusing that answer for every later call on the same instance. The first answer is cached in a
 * field, logged, and written to the message writer; later calls only read the cache.
 */
using System.Linq;
using System.Windows;
using AlraNex.Connect.Common.Addin.GUI.Views;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Connector.Contract;
using NLog;

namespace AlraNex.Connect.Common.Addin.Services;

/// <summary>
/// Implements <see cref="ISyncIssueResolver{TExternalId}"/> using Addin specific GUI <see cref="IDialogService"/>.
/// </summary>
/// <typeparam name="TExternalId"></typeparam>
public class AddinIssueResolver<TExternalId> : ISyncIssueResolver<TExternalId>
{
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    private readonly IMessageWriter _messageWriter;
    private readonly IDialogService _dialogService;
    /// <summary>
    /// Null until the first question is asked; afterwards it holds the user's answer, so the dialog
    /// appears at most once per resolver instance.
    /// </summary>
    private Controls.CustomMessageWindowResult? _continueOnDuplicateGuidsIssue = null;

    public AddinIssueResolver(IDialogService dialogService, IMessageWriter messageWriter)
    {
        _dialogService = dialogService;
        _messageWriter = messageWriter;
    }

    /// <inheritdoc />
    public bool ContinueOnDuplicateGuids(string eaGuid, TExternalId[] existingIds)
    {
        // Later duplicates return the cached answer silently, with no log entry or output message.
        if (_continueOnDuplicateGuidsIssue != null)
        {
            return _continueOnDuplicateGuidsIssue == Controls.CustomMessageWindowResult.Yes;
        }
        _continueOnDuplicateGuidsIssue = _dialogService.MessageBox.ShowQuestion(
            $"Duplicate GUID '{eaGuid}' found on following item-ids:\n{string.Join(", ", existingIds)}.\n\nContinue?",
            "Duplicate GUIDs found", "", "");
        // Any result other than Yes is reported and treated as Stop.
        string userChoice = _continueOnDuplicateGuidsIssue == Controls.CustomMessageWindowResult.Yes ? "Continue" : "Stop";
        _logger.Info($"ContinueOnDuplicateGuids() - Duplicate GUID '{eaGuid}' found on following item ids: {string.Join(", ", existingIds)} - User decided to {userChoice}");
        _messageWriter.WriteOutput($"Duplicate GUID '{eaGuid}' found on following item ids: {string.Join(", ", existingIds)} - User decided to {userChoice}");
        return _continueOnDuplicateGuidsIssue == Controls.CustomMessageWindowResult.Yes;
    }
}

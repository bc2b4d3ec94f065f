using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.EALinkService.Contract;
using H.Formatters;
using H.Pipes;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;

namespace AlraNex.Connect.EALinkService.Client
{
    /// <summary>
    /// The add-in's end of EALinkService's pipe: takes a link to an object of this EA's model, selects the object in EA and
    /// answers Handled, which ends EALinkService. Links to another model are left to the add-in of that model's EA. Each link
    /// starts an EALinkService of its own, so the client connects again whenever one has ended.
    /// </summary>
    public class LinkClient : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IExtendedRepository _repository;
        private readonly int _eaProcessId;
        private readonly CancellationTokenSource _cancellation = new();
        private Task _running;

        public LinkClient(IExtendedRepository repository, int eaProcessId)
        {
            _repository = repository;
            _eaProcessId = eaProcessId;
        }

        /// <summary>
        /// Serves links until disposed; a further call returns the same task.
        /// </summary>
        public Task StartAsync() => _running ??= RunAsync();

        private async Task RunAsync()
        {
            try
            {
                while (true)
                {
                    // Not disposed on Dispose: an open pipe ends with its server.
                    var client = new PipeClient<PipeLinkData>(Constants.PIPENAME, new SystemTextJsonFormatter());
                    client.MessageReceived += (sender, e) => OnLink(client, e.Message);
                    await client.ConnectAsync(_cancellation.Token).ConfigureAwait(false);
                    Logger.Info($"Link client of EA process {_eaProcessId} connected to '{Constants.PIPENAME}'.");
                    while (client.IsConnected)
                    {
                        await Task.Delay(500, _cancellation.Token).ConfigureAwait(false);
                    }

                    await client.DisposeAsync().ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
                // Disposed.
            }
        }

        private void OnLink(PipeClient<PipeLinkData> client, PipeLinkData link)
        {
            try
            {
                var modelConnectionString = _repository.GetConnectionString();
                // A file model's link names only the file.
                if (link == null || link.Handled || !(string.Equals(link.ConnectionString, modelConnectionString, StringComparison.OrdinalIgnoreCase) ||
                                                      string.Equals(link.ConnectionString, Path.GetFileName(modelConnectionString), StringComparison.OrdinalIgnoreCase)))
                {
                    return;
                }

                Logger.Info($"Link to '{link.ModelObjectGuid}' received.");
                if (_repository.ShowInProjectView(link.ModelObjectGuid))
                {
                    _ = client.WriteAsync(new PipeLinkData { ConnectionString = link.ConnectionString, ModelObjectGuid = link.ModelObjectGuid, Handled = true });
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling a link");
            }
        }

        public void Dispose() => _cancellation.Cancel();
    }
}

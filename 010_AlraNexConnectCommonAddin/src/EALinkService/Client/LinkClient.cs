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
    /// answers Handled, which ends EALinkService. Links to another model are left to the add-in of that model's EA.
    /// </summary>
    public class LinkClient : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IExtendedRepository _repository;
        private readonly int _eaProcessId;
        private readonly CancellationTokenSource _cancellation = new();
        private PipeClient<PipeLinkData> _client;

        public LinkClient(IExtendedRepository repository, int eaProcessId)
        {
            _repository = repository;
            _eaProcessId = eaProcessId;
        }

        /// <summary>
        /// Waits for EALinkService's pipe and connects to it; a new call replaces an earlier connection.
        /// </summary>
        public async Task StartAsync()
        {
            _ = _client?.DisposeAsync();
            _client = new PipeClient<PipeLinkData>(Constants.PIPENAME, new SystemTextJsonFormatter());
            _client.MessageReceived += (sender, e) => OnLink(e.Message);
            await _client.ConnectAsync(_cancellation.Token).ConfigureAwait(false);
            Logger.Info($"Link client of EA process {_eaProcessId} connected to '{Constants.PIPENAME}'.");
        }

        private void OnLink(PipeLinkData link)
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
                    _ = _client.WriteAsync(new PipeLinkData { ConnectionString = link.ConnectionString, ModelObjectGuid = link.ModelObjectGuid, Handled = true });
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling a link");
            }
        }

        public void Dispose()
        {
            _cancellation.Cancel();
            _ = _client?.DisposeAsync();
        }
    }
}

/*
 * Keeps a cached info object for the server the settings mark as active, and refreshes it whenever
 * the active server changes. The settings' change event starts a background check: the update
 * event is reset, CheckServerAsync awaits the subclass's GetServerInfoAsync, and a completion
 * callback releases the event, publishes the result to the settings service and reports status to
 * the log and output. Callers can await UpdateEvent to wait until a check has ended. URL
 * validation and override-version parsing are offered to subclasses as helpers.
 */
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Settings;
using Nito.AsyncEx;
using NLog;
using Sharpnado.Tasks;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Services
{
    /// <summary>
    /// Subclasses supply only the server query; change tracking, signalling and reporting live
    /// here.
    /// </summary>
    public abstract class ServerInfoService<TUserSettings, TServerSetting, TServerInfo> : IServerInfoService<TServerSetting, TServerInfo>
        where TUserSettings : UserSettings<TServerSetting>, new()
        where TServerSetting : class, IServerSetting, new()
        where TServerInfo : class, IServerInfo
    {
        private readonly IMessageWriter _messageWriter;
        private readonly ISettingsService<TUserSettings, TServerSetting> _settingsService;
        private TServerInfo? _serverInfo;

        /// <summary>
        /// The result is stored as ActiveServerInfo by CheckServerAsync, and an exception thrown
        /// here lands in the failure callback of UpdateServerInfo.
        /// </summary>
        public abstract Task<TServerInfo> GetServerInfoAsync(TServerSetting server, CancellationToken cancellationToken = default);

        /// <summary>
        /// Starts unset, so awaiting UpdateEvent blocks until the first check after an
        /// active-server change completes or fails.
        /// </summary>
        protected readonly AsyncManualResetEvent _udpateServerInfo = new AsyncManualResetEvent();
        protected readonly string _addinVersion = Assembly.GetExecutingAssembly().GetName().Version!.ToString(2);

        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        protected static readonly Logger _systemLogger = LogManager.GetLogger("SystemLogger");

        protected ServerInfoService(ISettingsService<TUserSettings, TServerSetting> settingsService, IMessageWriter messageWriter)
        {
            _settingsService = settingsService;
            _messageWriter = messageWriter;

            // No check runs at construction, so ActiveServerInfo stays null until the active
            // server first changes.
            _settingsService.Settings.ActiveServerChanged += OnActiveServerChanged;
            ActiveServerInfo = default;
        }

        public TServerInfo? ActiveServerInfo
        {
            get => _serverInfo;
            protected set => _serverInfo = value;
        }

        public TServerSetting? ActiveServer => _settingsService.Settings.ActiveServer;

        protected async Task CheckServerAsync(CancellationToken cancellationToken = default)
        {
            // When no server is active, null is still passed to the override; if it returns, the
            // completion callback reports that no server is configured.
            ActiveServerInfo = await GetServerInfoAsync(_settingsService.Settings.ActiveServer!, cancellationToken);
        }

        public AsyncManualResetEvent UpdateEvent => _udpateServerInfo;

        private void OnActiveServerChanged(object? sender, EventArgs _)
        {
            UpdateServerInfo();
        }

        private void UpdateServerInfo()
        {
            // Reset before the check starts, so anyone awaiting during the check waits for this
            // result and not an earlier one.
            _udpateServerInfo.Reset();
            // The check runs unawaited; the first callback handles success and the second handles
            // a faulted task.
            TaskMonitor.Create(CheckServerAsync(), 
                monitor =>
                {
                    _udpateServerInfo.Set();
                    // Only a successful check reaches the settings service.
                    _settingsService.ActiveServerInfo = ActiveServerInfo;
                    if (_settingsService.Settings.ActiveServer == null)
                    {
                        _logger.Info("No active server configured.");
                        _messageWriter.WriteOutput("No active server configured.");
                    }
                    else if (ActiveServerInfo is not null)
                    {
                        // The valid and supported checks are independent: a valid but unsupported
                        // server logs both messages, and an invalid one can still report an
                        // unsupported version.
                        if (ActiveServerInfo!.IsValid)
                        {
                            _logger.Info($"Server Url: {ActiveServerInfo.Server.GetServerInfoText()} (Version: {ActiveServerInfo.ServerVersion.ToUsableString()}) ");
                            _messageWriter.WriteOutput($"Active Server: {ActiveServerInfo.Server.GetServerInfoText()} (Version: {ActiveServerInfo.ServerVersion.ToUsableString()}) ");
                        }
                        if (!ActiveServerInfo.IsSupportedVersion)
                        {
                            _logger.Warn("Server version is not supported: " + ActiveServerInfo.ServerVersion.ToUsableString());
                            _messageWriter.WriteOutput($"Server version is not supported.");
                        }
                    }
                }, 
                monitor =>
                {
                    // A failed check is logged and the event released; ActiveServerInfo and the
                    // settings service keep their earlier values.
                    _udpateServerInfo.Set();
                    _logger.Error(monitor.Exception, $"ServerInfoService: Error checking server");
                });
        }

        protected bool IsUrlValid(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri? uriResult) &&
                   (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Returns true whenever an override is set, even an unparsable one; the out values matter
        /// only then. "7.2.1" yields "7.2.1"; "7" fails Version.TryParse, which needs two parts,
        /// and becomes "7.0"; "abc" returns true with isServerValid false and a message.
        /// </summary>
        protected bool UseOverridenServerVersion(VersionServerSetting server, out bool isServerValid, out string serverVersion, out string serverMessage)
        {
            bool isOverridenServerVersionUsed = false;
            isServerValid = false; 
            serverVersion = string.Empty;
            serverMessage = string.Empty;

            if (!string.IsNullOrEmpty(server.OverrideServerVersion))
            {
                _logger.Info($"OverrideServerVersion is set to value '{server.OverrideServerVersion}'");
                if (Version.TryParse(server.OverrideServerVersion, out Version? version))
                {
                    _logger.Info($"OverrideServerVersion is valid version.");
                    serverVersion = version.ToString();
                    isServerValid = true;
                }
                else if (int.TryParse(server.OverrideServerVersion, out int single))
                {
                    _logger.Info($"OverrideServerVersion is valid integer.");
                    serverVersion = $"{single}.0";
                    isServerValid = true;
                }
                else
                {
                    isServerValid = false; 
                    serverMessage = $"Cannot parse OverrideServerVersion '{server.OverrideServerVersion}'"; 
                }
                isOverridenServerVersionUsed = true;
            }
            return isOverridenServerVersionUsed;
        }
    }
}

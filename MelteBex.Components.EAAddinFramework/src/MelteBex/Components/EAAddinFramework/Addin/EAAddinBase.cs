using System;
using System.Threading;
using System.Threading.Tasks;
using H.Formatters;
using H.Pipes;
using MelteBex.Components.EAAddinFramework.Addin.Menu;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using MelteBex.Components.EAAddinFramework.Pipe;
using Microsoft.Extensions.Logging;

namespace MelteBex.Components.EAAddinFramework.Addin
{
    /// <summary>Payload of <see cref="EAAddinBase.ContextItemChanged"/>: the new context item is read from the repository.</summary>
    public class ContextItemResultEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Base of an add-in that runs in its own process beside EA. It connects to EA's pipe, takes EA's add-in calls (connect, file
    /// open, post-initialised, context item changed, menus, disconnect), raises the matching events and answers menu calls from
    /// its <see cref="EAMenuItem"/> tree; its <see cref="Repository"/> forwards each call to EA.
    /// </summary>
    public abstract class EAAddinBase
    {
        private readonly ILogger _logger;
        private PipeClient<EaPipeMessage> _pipe;
        private EaPipeChannel _channel;

        protected EAAddinBase(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.CreateLogger(nameof(EAAddinBase));
        }

        /// <summary>EA connected and the repository can be used.</summary>
        public event EventHandler AddinReadyForUse;

        public event EventHandler PostInitialized;

        public event EventHandler FileOpen;

        public event EventHandler Disconnect;

        public event EventHandler<ContextItemResultEventArgs> ContextItemChanged;

        /// <summary>Run by <see cref="ForceShutdown"/>.</summary>
        public Action ShutdownAction { get; set; }

        public IExtendedRepository Repository { get; private set; }

        /// <summary>Root of the menu tree: the entries created with this add-in as parent.</summary>
        internal EAMenuItem Menu { get; } = new();

        /// <summary>Connects to EA's pipe; EA's calls arrive from then on.</summary>
        public async Task ConnectAsync(string pipeName, CancellationToken cancellationToken = default)
        {
            _pipe = new PipeClient<EaPipeMessage>(pipeName, new SystemTextJsonFormatter());
            _channel = new EaPipeChannel(m => _pipe.WriteAsync(m), OnEaCall);
            _pipe.MessageReceived += (sender, e) => _channel.Receive(e.Message);
            await _pipe.ConnectAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>Closes the pipe to EA and runs <see cref="ShutdownAction"/>.</summary>
        public void ForceShutdown()
        {
            _channel?.Close();
            _ = _pipe?.DisposeAsync();
            ShutdownAction?.Invoke();
        }

        private string OnEaCall(string method, string[] args)
        {
            _logger.LogDebug("{Method}({Args})", method, string.Join(", ", args));
            var info = args.Length == 3 ? new MenuInfo { Location = args[0], MenuName = args[1], ItemName = args[2] } : null;
            switch (method)
            {
                case "EA_Connect":
                    Repository = RepositoryProxy.Create(_channel);
                    AddinReadyForUse?.Invoke(this, EventArgs.Empty);
                    return null;
                case "EA_FileOpen":
                    FileOpen?.Invoke(this, EventArgs.Empty);
                    return null;
                case "EA_OnPostInitialized":
                    PostInitialized?.Invoke(this, EventArgs.Empty);
                    return null;
                case "EA_OnContextItemChanged":
                    ContextItemChanged?.Invoke(this, new ContextItemResultEventArgs());
                    return null;
                case "EA_GetMenuItems":
                    // (location, menu name): the entries of the named menu, of the top level for "".
                    var menu = args[1] == "" ? Menu : Menu.Find(args[1]);
                    return EaPipeChannel.ToJson(menu?.Items.ConvertAll(i => i.EaName).ToArray() ?? [], typeof(string[]));
                case "EA_GetMenuState":
                    // (location, menu name, item name): [IsEnabled, IsChecked].
                    var state = FindItem(info).RaiseGetMenuState(info);
                    return EaPipeChannel.ToJson(new[] { state.HasFlag(MenuStates.Enabled), state.HasFlag(MenuStates.Checked) }, typeof(bool[]));
                case "EA_MenuClick":
                    FindItem(info).RaiseClick(info);
                    return null;
                case "EA_Disconnect":
                    Disconnect?.Invoke(this, EventArgs.Empty);
                    return null;
                default:
                    throw new NotSupportedException($"Unknown call {method}");
            }
        }

        private EAMenuItem FindItem(MenuInfo info) =>
            (info.MenuName == "" ? Menu : Menu.Find(info.MenuName))?.Items.Find(i => i.EaName == info.ItemName)
            ?? throw new ArgumentException($"No menu item '{info.ItemName}' in '{info.MenuName}'");
    }
}

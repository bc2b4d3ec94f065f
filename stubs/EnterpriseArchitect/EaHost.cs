// Stand-in for Enterprise Architect (cannot be had here): EA's side of the pipe to an add-in process. It serves the add-in's
// repository calls from an IExtendedRepository and makes EA's add-in calls (EA_Connect, EA_GetMenuItems, EA_MenuClick, ...).
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using H.Formatters;
using H.Pipes;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using MelteBex.Components.EAAddinFramework.Pipe;

namespace EnterpriseArchitect
{
    public class EaHost : IAsyncDisposable
    {
        private readonly PipeServer<EaPipeMessage> _server;
        private readonly IExtendedRepository _repository;
        private readonly TaskCompletionSource<EaPipeChannel> _connected = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public EaHost(string pipeName, IExtendedRepository repository)
        {
            _repository = repository;
            _server = new PipeServer<EaPipeMessage>(pipeName, new SystemTextJsonFormatter());
            _server.ClientConnected += (sender, e) =>
                _connected.TrySetResult(new EaPipeChannel(m => e.Connection.WriteAsync(m), Serve));
            _server.MessageReceived += (sender, e) => _connected.Task.Result.Receive(e.Message);
        }

        public Task StartAsync() => _server.StartAsync();

        /// <summary>Makes an add-in call once the add-in has connected, e.g. ("EA_MenuClick", "MainMenu", "-&amp;Menu", "Item").</summary>
        public async Task<T> CallAddinAsync<T>(string method, params string[] args) =>
            (T)EaPipeChannel.FromJson(await (await _connected.Task.ConfigureAwait(false)).CallAsync(method, args).ConfigureAwait(false), typeof(T));

        /// <summary>A repository call of the add-in, run on the repository (or its Add, Update, Remove group).</summary>
        private string Serve(string key, string[] args)
        {
            var group = typeof(IExtendedRepository).GetProperties().Select(p => (p.PropertyType, Target: p.GetValue(_repository)))
                .Prepend((typeof(IExtendedRepository), _repository))
                .Select(g => (g.Target, Method: g.PropertyType.GetMethods().FirstOrDefault(m => EaPipeChannel.Key(m) == key)))
                .FirstOrDefault(g => g.Method != null);
            var method = group.Method ?? throw new MissingMethodException(key);
            var parameters = method.GetParameters();
            var result = method.Invoke(group.Target, args.Select((a, i) => EaPipeChannel.FromJson(a, parameters[i].ParameterType)).ToArray());
            return method.ReturnType == typeof(void) ? null : EaPipeChannel.ToJson(result, method.ReturnType);
        }

        public ValueTask DisposeAsync() => _server.DisposeAsync();
    }
}

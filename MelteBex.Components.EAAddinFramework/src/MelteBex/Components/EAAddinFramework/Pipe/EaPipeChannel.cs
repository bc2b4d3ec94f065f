using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace MelteBex.Components.EAAddinFramework.Pipe
{
    /// <summary>
    /// One message between EA's process and the add-in's: a call (method name and arguments) or the answer to the call with the
    /// same id (result as JSON, or the error text). EA's add-in calls ("EA_GetMenuItems", ...) carry plain strings; repository
    /// calls carry each argument as JSON and are named by <see cref="EaPipeChannel.Key"/>.
    /// </summary>
    public class EaPipeMessage
    {
        public int Id { get; set; }

        public bool IsAnswer { get; set; }

        public string Method { get; set; }

        public string[] Args { get; set; }

        public string Result { get; set; }

        public string Error { get; set; }
    }

    /// <summary>
    /// Calls in both directions over one pipe connection: answers are matched to their calls by id, incoming calls run on the
    /// thread pool (so a handler may call back before it answers) and are answered with the handler's result.
    /// </summary>
    public class EaPipeChannel(Func<EaPipeMessage, Task> write, Func<string, string[], string> handler)
    {
        private readonly ConcurrentDictionary<int, TaskCompletionSource<EaPipeMessage>> _pending = new();
        private int _lastId;

        /// <summary>The name of an interface method in a call: "IExtendedRepository.GetPackageById(Int32,Boolean)".</summary>
        public static string Key(MethodInfo method) =>
            $"{method.DeclaringType.Name}.{method.Name}({string.Join(",", method.GetParameters().Select(p => p.ParameterType.Name))})";

        public static string ToJson(object value, Type type) => JsonSerializer.Serialize(value, type);

        public static object FromJson(string json, Type type) => json == null ? null : JsonSerializer.Deserialize(json, type);

        /// <summary>Feeds a message read from the pipe.</summary>
        public void Receive(EaPipeMessage message)
        {
            if (message.IsAnswer)
            {
                if (_pending.TryRemove(message.Id, out var waiting))
                    waiting.SetResult(message);
                return;
            }

            _ = Task.Run(async () =>
            {
                var answer = new EaPipeMessage { Id = message.Id, IsAnswer = true };
                try
                {
                    answer.Result = handler(message.Method, message.Args ?? []);
                }
                catch (Exception e)
                {
                    answer.Error = (e is TargetInvocationException { InnerException: { } inner } ? inner : e).Message;
                }

                await write(answer).ConfigureAwait(false);
            });
        }

        /// <summary>Calls the other side and returns its JSON result; its error is thrown here.</summary>
        public async Task<string> CallAsync(string method, params string[] args)
        {
            var id = Interlocked.Increment(ref _lastId);
            var waiting = new TaskCompletionSource<EaPipeMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[id] = waiting;
            await write(new EaPipeMessage { Id = id, Method = method, Args = args }).ConfigureAwait(false);
            var answer = await waiting.Task.ConfigureAwait(false);
            return answer.Error == null ? answer.Result : throw new InvalidOperationException(answer.Error);
        }

        /// <summary>Ends every call still waiting, e.g. when the pipe closed.</summary>
        public void Close()
        {
            foreach (var id in _pending.Keys)
            {
                if (_pending.TryRemove(id, out var waiting))
                    waiting.TrySetException(new OperationCanceledException("The pipe to EA is closed."));
            }
        }
    }
}

// Stand-in for the package H.Pipes (not served): a named-pipe server and client over System.IO.Pipes that exchange
// length-prefixed messages of type T, written by an H.Formatters formatter. Only the members the project calls.
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using H.Formatters;

namespace H.Pipes
{
    /// <summary>Payload of <see cref="PipeServer{T}.ExceptionOccurred"/>.</summary>
    public class ExceptionEventArgs(Exception exception) : EventArgs
    {
        public Exception Exception { get; } = exception;
    }

    /// <summary>Payload of a connection event.</summary>
    public class ConnectionEventArgs<T>(PipeConnection<T> connection) : EventArgs
    {
        public PipeConnection<T> Connection { get; } = connection;
    }

    /// <summary>Payload of a received message.</summary>
    public class ConnectionMessageEventArgs<T>(PipeConnection<T> connection, T message) : ConnectionEventArgs<T>(connection)
    {
        public T Message { get; } = message;
    }

    /// <summary>One end of a connected pipe: reads messages in a loop and writes them framed by a 4-byte length.</summary>
    public class PipeConnection<T> : IAsyncDisposable
    {
        private readonly PipeStream _stream;
        private readonly IFormatter _formatter;
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        internal PipeConnection(PipeStream stream, string pipeName, string serverName, IFormatter formatter)
        {
            _stream = stream;
            _formatter = formatter;
            PipeName = pipeName;
            ServerName = serverName;
        }

        public string PipeName { get; }

        public string ServerName { get; }

        public bool IsConnected => _stream.IsConnected;

        internal event EventHandler<ConnectionMessageEventArgs<T>> MessageReceived;

        public async Task WriteAsync(T value, CancellationToken cancellationToken = default)
        {
            var body = _formatter.Serialize(value);
            var buffer = new byte[body.Length + 4];
            BitConverter.GetBytes(body.Length).CopyTo(buffer, 0);
            body.CopyTo(buffer, 4);
            await _writeLock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await _stream.WriteAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false);
                await _stream.FlushAsync(cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                _writeLock.Release();
            }
        }

        internal async Task ReadLoopAsync(CancellationToken cancellationToken)
        {
            try
            {
                while (!cancellationToken.IsCancellationRequested)
                {
                    var header = await ReadExactAsync(4, cancellationToken).ConfigureAwait(false);
                    if (header == null)
                        break;
                    var body = await ReadExactAsync(BitConverter.ToInt32(header, 0), cancellationToken).ConfigureAwait(false);
                    if (body == null)
                        break;
                    MessageReceived?.Invoke(this, new ConnectionMessageEventArgs<T>(this, _formatter.Deserialize<T>(body)));
                }
            }
            catch (IOException)
            {
                // The other end went away.
            }
        }

        private async Task<byte[]> ReadExactAsync(int count, CancellationToken cancellationToken)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = await _stream.ReadAsync(buffer, read, count - read, cancellationToken).ConfigureAwait(false);
                if (n == 0)
                    return null;
                read += n;
            }

            return buffer;
        }

        public ValueTask DisposeAsync()
        {
            _stream.Dispose();
            return default;
        }
    }

    /// <summary>Named-pipe server: accepts clients one after another, each on its own connection.</summary>
    public class PipeServer<T>(string pipeName, IFormatter formatter) : IAsyncDisposable
    {
        private CancellationTokenSource _cancellation;
        private Task _listenTask;

        public string PipeName { get; } = pipeName;

        public event EventHandler<ConnectionEventArgs<T>> ClientConnected;

        public event EventHandler<ConnectionMessageEventArgs<T>> MessageReceived;

        public event EventHandler<ExceptionEventArgs> ExceptionOccurred;

        public Task StartAsync(CancellationToken cancellationToken = default)
        {
            _cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            _listenTask = Task.Run(() => ListenAsync(_cancellation.Token));
            return Task.CompletedTask;
        }

        private async Task ListenAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                NamedPipeServerStream stream = null;
                try
                {
                    stream = new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    // Not every runtime ends a pending wait on cancellation, so the wait is also given up when the token fires.
                    var waiting = stream.WaitForConnectionAsync(cancellationToken);
                    await Task.WhenAny(waiting, Task.Delay(Timeout.Infinite, cancellationToken)).ConfigureAwait(false);
                    cancellationToken.ThrowIfCancellationRequested();
                    await waiting.ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    stream?.Dispose();
                    return;
                }
                catch (Exception exception)
                {
                    stream?.Dispose();
                    ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(exception));
                    await Task.Delay(100, cancellationToken).ConfigureAwait(false);
                    continue;
                }

                var connection = new PipeConnection<T>(stream, PipeName, ".", formatter);
                connection.MessageReceived += (sender, args) => OnMessage(args);
                _ = Task.Run(() => RunConnectionAsync(connection, cancellationToken));
            }
        }

        private async Task RunConnectionAsync(PipeConnection<T> connection, CancellationToken cancellationToken)
        {
            try
            {
                var reading = connection.ReadLoopAsync(cancellationToken);
                ClientConnected?.Invoke(this, new ConnectionEventArgs<T>(connection));
                await reading.ConfigureAwait(false);
            }
            catch (Exception exception) when (!(exception is OperationCanceledException))
            {
                ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(exception));
            }
        }

        private void OnMessage(ConnectionMessageEventArgs<T> args)
        {
            try
            {
                MessageReceived?.Invoke(this, args);
            }
            catch (Exception exception)
            {
                ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(exception));
            }
        }

        public async Task StopAsync(CancellationToken cancellationToken = default)
        {
            _cancellation?.Cancel();
            if (_listenTask != null)
                await _listenTask.ConfigureAwait(false);
        }

        public async ValueTask DisposeAsync() => await StopAsync().ConfigureAwait(false);
    }

    /// <summary>Named-pipe client: connects to a server's pipe, then reads its messages in the background.</summary>
    public class PipeClient<T>(string pipeName, IFormatter formatter) : IAsyncDisposable
    {
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private PipeConnection<T> _connection;

        public string PipeName { get; } = pipeName;

        public bool IsConnected => _connection?.IsConnected ?? false;

        public event EventHandler<ConnectionMessageEventArgs<T>> MessageReceived;


        public async Task ConnectAsync(CancellationToken cancellationToken = default)
        {
            var stream = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            await stream.ConnectAsync(cancellationToken).ConfigureAwait(false);
            _connection = new PipeConnection<T>(stream, PipeName, ".", formatter);
            _connection.MessageReceived += (sender, args) => MessageReceived?.Invoke(this, args);
            _ = Task.Run(() => _connection.ReadLoopAsync(_cancellation.Token));
        }

        public Task WriteAsync(T value, CancellationToken cancellationToken = default) =>
            _connection == null ? throw new InvalidOperationException("Not connected.") : _connection.WriteAsync(value, cancellationToken);

        public async ValueTask DisposeAsync()
        {
            _cancellation.Cancel();
            if (_connection != null)
                await _connection.DisposeAsync().ConfigureAwait(false);
        }
    }
}

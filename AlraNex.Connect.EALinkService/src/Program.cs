using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using H.Formatters;
using H.Pipes;
using Microsoft.Win32;
using Nito.AsyncEx;
using NLog;
using NLog.Config;
using LogManager = NLog.LogManager;

namespace AlraNex.Connect.EALinkService
{
    /// <summary>
    /// Main program entry point.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Title if edit window.
        /// </summary>
        private const string _EDIT_WINDOW_TITLE_SEPARATOR = "+---+";
        /// <summary>
        /// Key to identify connection strings.
        /// </summary>
        private const string _SQL_PROVIDER_KEY = "Provider=";
        /// <summary>
        /// Logger instance.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Path to model file or model connection string.
        /// </summary>
        private static string _modelPath = "";

        /// <summary>
        /// This flag is cleared by the message handler and by the dialog thread, and the main loop
        /// reads it between polls.
        /// </summary>
        private static bool _waiting = false;

#pragma warning disable SA1201 // Elements should appear in the correct order
        /// <summary>
        /// Set when the client confirms, or when model resolution is abandoned. Main waits on this
        /// event before shutting down.
        /// </summary>
        private static AsyncManualResetEvent _linkServiceResetEvent = new AsyncManualResetEvent();
#pragma warning restore SA1201 // Elements should appear in the correct order

        /// <summary>
        /// Main program entry point.
        /// </summary>
        /// <param name="args">
        /// Command line arguments.
        /// </param>
        /// <returns>Task indicating running operation.</returns>
        [STAThread]
        public static async Task Main(string[] args)
        {
            Console.WriteLine("Starting EA Link Service...");

            // Initializes Logger.
            InitializeLogger();

            // Get protocol arguments passed through as argument.
            var parameters = GetProtocolArguments(args);

            // If no Parameters have been passed just quit.
            if (parameters.Length == 0)
                return;

            const int MAX_RUN_TIME = 60; // Default to 60 seconds.

            var maximumRunTime = MAX_RUN_TIME;

            // Clear result.
            PipeServer<Contract.PipeLinkData> pipeServer = null;

            try
            {
                Console.WriteLine("Opening: " + string.Join(" ", parameters));

                // GetConnectionStringOrFullFilename reads the model path from this field.
                _modelPath = parameters.FirstOrDefault();

                // Start Pipe server.
                pipeServer = new PipeServer<Contract.PipeLinkData>("EALinkServicePipe", new SystemTextJsonFormatter());

                pipeServer.ExceptionOccurred += (_, b) =>
                    {
                        Console.WriteLine("Error sending client request.");
                        _logger.Error(b.Exception, "Error sending client request.");
                    };

                // Each client gets the link only after an EA window for the model appears, or
                // after its own timeout runs out. It is written only if the client is still
                // connected. Elapsed time in this handler does not count against the timeout in
                // Main.
                pipeServer.ClientConnected += async (a, b) =>
                    {
                        try
                        {
                            var isConnected = b.Connection.IsConnected ? "connected" : "not connected";
                            var messageConnection = $"Pipeline '{b.Connection.PipeName}' is {isConnected} to '{b.Connection.ServerName}'";
                            _logger.Info(messageConnection);

                            Console.WriteLine(messageConnection);

                            var link = new Contract.PipeLinkData();

                            _logger.Info("Sending request to client: " + parameters.FirstOrDefault() + ".");

                            link.ConnectionString = parameters.FirstOrDefault();
                            link.ModelObjectGuid = parameters.LastOrDefault();

                            // Client will run EA session until this timeout is reached. This effectively allows the user to change the model object.
                            var cancel = new CancellationTokenSource(maximumRunTime * 1000);

                            // Wait until EA is loaded and running
                            while (!GetEaProcess(link.ConnectionString).IsRunning)
                            {
                                // When the timeout is reached the loop stops polling, but the link
                                // is still written if the client is connected.
                                if (cancel.IsCancellationRequested)
                                    break;
                                await Task.Delay(500);
                            }

                            if (b.Connection.IsConnected)
                            {
                                await b.Connection.WriteAsync(link);
                                Console.WriteLine($@"Message send:. '{link.ConnectionString}'");
                                _logger.Info("Message send.");
                            }
                        }
                        catch (Exception exception)
                        {
                            _logger.Error(exception, "Error sending client request.");
                        }
                    };

                pipeServer.MessageReceived += (a, b) =>
                    {
                        Console.WriteLine($"Message received: {b.Message.ConnectionString}");

                        if (string.IsNullOrEmpty(b.Message.ConnectionString))
                        {
                            _logger.Warn("Empty message received.");
                            return;
                        }

                        // Only a message flagged Handled ends the service. Any other message is
                        // logged and ignored.
                        if (!b.Message.Handled)
                            return;

                        _logger.Info($"Message was handled by client '{b.Message.ConnectionString}'. Shutting down.");
                        // _waiting stops the spawn loop, and Set releases the final wait, so the
                        // process can exit before the timeout.
                        _waiting = false;
                        _linkServiceResetEvent.Set();
                    };

                _logger.Debug("NamedPipe server starting.");
                // _waiting is set before the server starts, so a Handled message that arrives
                // early still ends the loop.
                _waiting = true;
                await pipeServer.StartAsync();
                Console.WriteLine("NamedPipe server started.");

                var spawnedNewProcess = false;
                var isRunning = GetEaProcess(parameters.FirstOrDefault());
                // A single timeout covers both the wait for EA to appear and the wait for the
                // client's confirmation, so the total is about MAX_RUN_TIME seconds.
                var cancellation = new CancellationTokenSource(maximumRunTime * 1000);

                while (_waiting && !isRunning.IsRunning && !cancellation.IsCancellationRequested)
                {
                    // Start a new process if the requested model is not found running
                    if (!isRunning.IsRunning && !spawnedNewProcess)
                    {
                        _logger.Debug("EA spawn time reached.");
                        _logger.Debug("Establishing new MaxRuntime and EASpawnTime.");

                        // Kick off a new instance of EA only once
                        if (!isRunning.IsRunning)
                        {
                            _logger.Debug("Starting new Enterprise Architect instance.");
                            spawnedNewProcess = StartEaInstance();
                        }
                    }

                    // The delay uses the same token, so the timeout throws
                    // OperationCanceledException here and is handled by the timeout catch, not by
                    // the check below.
                    await Task.Delay(1000, cancellation.Token);
                    isRunning = GetEaProcess(parameters.FirstOrDefault());
                }

                // Terminated by cancelation request
                if (cancellation.IsCancellationRequested)
                {
                    Console.WriteLine("Cancellation requested.");
                    _logger.Info("Cancellation requested.");
                    return;
                }

                Console.WriteLine($"EA process found: {isRunning.IsRunning} - Id: {isRunning.ProcessId}");
                _logger.Info($"EA process found {isRunning.IsRunning} - Id: {isRunning.ProcessId}");
                // Keep EALinkService running until message has been sent and requested operations are done.
                await _linkServiceResetEvent.WaitAsync(cancellation.Token);
            }
            catch (OperationCanceledException)
            {
                _logger.Error("Timeout occured, link client did not respond.");
                Console.Error.WriteLine("Timeout occured, link client did not respond.");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Error running LinkService.");
                Console.Error.WriteLine("Error running LinkService.");
                Console.Error.WriteLine(exception.ToString());
            }

            // Cleanup
            try
            {
                _logger.Debug("Stop server...");
                // If the constructor threw, pipeServer is null here, and the resulting exception
                // is caught and logged as a warning.
                await pipeServer.StopAsync();
            }
            catch (Exception exception)
            {
                _logger.Warn(exception, "Error stopping pipeline.");
            }
        }

        /// <summary>
        /// Check if EA process is running.
        /// </summary>
        /// <param name="connectionStringOrPath">
        /// Path or connection string to open.
        /// </param>
        /// <returns>
        /// Value indicating whether EA process is running and process id.
        /// </returns>
        private static (bool IsRunning, int ProcessId) GetEaProcess(string connectionStringOrPath)
        {
            var waitForTitles = new List<string>();
            // For a connection string the window title is matched on the text before the
            // separator, and on the whole string as well. For a file the title is matched on the
            // file name without extension, so "C:\m\Model.qeax" is matched against titles starting
            // with "Model".
            if (connectionStringOrPath.Contains(_SQL_PROVIDER_KEY))
            {
                var pos = connectionStringOrPath.IndexOf(_EDIT_WINDOW_TITLE_SEPARATOR);
                if (pos > 0)
                {
                    waitForTitles.Add(connectionStringOrPath.Substring(0, pos));
                }

                waitForTitles.Add(connectionStringOrPath);
            }
            else
            {
                waitForTitles.Add(Path.GetFileNameWithoutExtension(connectionStringOrPath));
            }

            // Only processes named exactly "EA" are checked, and the match is a case-insensitive
            // title prefix. The first match wins, so two windows sharing a prefix return whichever
            // one is listed first.
            var runningInstance = Process.GetProcesses()
               .Where(p => p.ProcessName.Equals("EA"))
               .FirstOrDefault(p => waitForTitles.Any(t => p.MainWindowTitle.StartsWith(t, StringComparison.OrdinalIgnoreCase)));

            // When no process matches, the id is -1.
            return (runningInstance != null, runningInstance?.Id ?? -1);
        }

        /// <summary>
        /// Starts a new process.
        /// </summary>
        /// <returns>A value indicating whether EA was launched.</returns>
        private static bool StartEaInstance()
        {
            _logger.Info($"StartEaInstance() - entering...");
            try
            {
                // Open EA using installer path.
                var eaPath = GetEaInstallPath();
                _logger.Info($"StartEaInstance() - found EA executable: '{eaPath}'");
                Console.WriteLine("Start EA Instance...");

                if (File.Exists(eaPath))
                {
                    var parameter = GetConnectionStringOrFullFilename();

                    _logger.Info($"StartEaInstance() - open model: '{parameter}'");

                    // An empty result means the user cancelled, so EA is not started and false is
                    // returned, which lets the loop try again while _waiting is still true.
                    if (!string.IsNullOrEmpty(parameter))
                    {
                        Process.Start(new ProcessStartInfo(eaPath, QuoteArgument(parameter)) { UseShellExecute = true });
                        _logger.Info("Started new Enterprise Architect instance.");
                        return true;
                    }
                }
                else
                {
                    _logger.Error($"Could not find EA exe: '{eaPath}'");
                    Console.Error.WriteLine("Could not find EA... giving up.");
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Error starting EA instance.");
            }
            finally
            {
                _logger.Info($"StartEaInstance() - exit.");
            }

            return false;
        }

        /// <summary>
        /// Wraps a value in quotes as a single command line argument, escaping embedded quotes and backslashes.
        /// </summary>
        /// <param name="argument">The value to quote.</param>
        /// <returns>The quoted command line argument.</returns>
        private static string QuoteArgument(string argument)
        {
            var builder = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var c in argument)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Backslashes before a quote are doubled and one more escapes the quote, so the
                // parser sees them as literal. Backslashes before any other character pass through
                // unchanged. For example, a\"b becomes "a\\\"b" and C:\x stays "C:\x".
                builder.Append('\\', c == '"' ? (backslashes * 2) + 1 : backslashes);
                backslashes = 0;
                builder.Append(c);
            }

            // A run of trailing backslashes is doubled so the closing quote is not read as
            // escaped. For example, C:\dir\ becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Gets the Connection String to EA model or uses standard file dialog to navigate to model.
        /// </summary>
        /// <returns>
        /// The connection string or path to model.
        /// </returns>
        private static string GetConnectionStringOrFullFilename()
        {
            Console.WriteLine("GetConnectionStringOrFullFilename()");

            // Check if link service is issued with a fully qualified path and filename
            if (_modelPath.Contains(_SQL_PROVIDER_KEY) || File.Exists(_modelPath))
            {
                return _modelPath;
            }

            // Reset connection string and show file dialogue
            var result = string.Empty;

            // The file dialog needs an STA thread. Join blocks the caller until the user closes
            // the dialog, so the wait loop makes no progress while the dialog is open.
            var thread = new Thread(() =>
            {
                try
                {
                    var ofd = new OpenFileDialog();

                    ofd.Title = "EALinkService - Navigate to file";
                    ofd.Multiselect = false;
                    // The first filter entry shows the unresolved link value, so the user can see
                    // which model was requested.
                    ofd.Filter = $"{_modelPath}|{_modelPath}|Model file|*.qeax";

                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        _logger.Debug("Resolved connectionString is " + ofd.FileName + ".");

                        result = ofd.FileName;
                    }
                    else
                    {
                        // Cancelling the dialog ends the link service. Clearing _waiting stops the
                        // spawn loop, and setting the event releases the final wait in Main.
                        _linkServiceResetEvent.Set();
                        _waiting = false;

                        _logger.Warn("Could not resolve ConnectionString.");
                        Console.Error.WriteLine("Could not resolve ConnectionString.");
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"{nameof(GetConnectionStringOrFullFilename)}() - Error opening file dialog.");
                    _linkServiceResetEvent.Set();
                    _waiting = false;
                }
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            return result;
        }

        /// <summary>
        /// Gets the protocol arguments, defined by enterprise architect.
        /// </summary>
        /// <param name="arguments">The command line arguments.</param>
        /// <returns>Command line arguments passed by NewUrlProtocol.</returns>
        private static string[] GetProtocolArguments(string[] arguments)
        {
            var parameter = string.Join(" ", arguments);

            Console.WriteLine($"GetProtocolArguments({parameter})");

            _logger.Warn("Parameter passed to LinkService: " + parameter);

            // The result stays empty if parsing throws, so Main exits without starting anything.
            var result = new string[] { };

            // If no arguments are passed just quit.
            if (arguments.Length == 0)
            {
                Console.WriteLine("No parameters passed to LinkService.");
                _logger.Warn("No parameters passed to LinkService.");
                return result;
            }

            try
            {
                // Parse arguments.
                result = HttpUtility.UrlDecode(parameter.Replace("ea://", "")).Split('/');
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error parsing arguments.");
                Console.Error.WriteLine("Error parsing arguments.");
                Console.Error.WriteLine(e.ToString());
            }

            // Return result.
            return result;
        }

        /// <summary>
        /// Initializes the Logger.
        /// </summary>
        private static void InitializeLogger()
        {
            try
            {
                var existing = GetLoggerConfigFilename();

                if (!string.IsNullOrEmpty(existing))
                {
                    // With ThrowConfigExceptions set, errors in a broken config file are thrown
                    // and caught below, so the program keeps running with the default
                    // configuration.
                    LogManager.ThrowConfigExceptions = true;
                    LogManager.Configuration = new XmlLoggingConfiguration(existing);
                    LogManager.ReconfigExistingLoggers();
                }
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("Error initializing logger.");
                Console.Error.WriteLine(exception.ToString());
            }
        }

        /// <summary>
        /// Gets the first existing logger configuration file, looking in the current directory and then in the application directory.
        /// </summary>
        /// <returns>The path to the configuration file or null if none exists.</returns>
        private static string GetLoggerConfigFilename()
        {
            var configFilename = "NLog.LinkService.config";

            // The current directory is checked before the application directory, so a config file
            // in the working directory takes precedence.
            var config = new List<string>
                {
                   Path.Combine(Directory.GetCurrentDirectory(), configFilename),
                   Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory), configFilename),
                };

            return config.FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Gets the Enterprise Architect install executable path.
        /// </summary>
        /// <returns>The full path to Sparx Systems Enterprise Architect executable.</returns>
        private static string GetEaInstallPath()
        {
            // Try standard 64-Bit install location first.
            var programFiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Sparx Systems\\EA", "EA.exe");
            if (File.Exists(programFiles))
                return programFiles;

            _logger.Info($"GetEAInstallPath() - ea (x64) not found: '{programFiles}'");

            // Try standard 32-Bit install location second.
            var programFiles32Bit = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Sparx Systems\\EA", "EA.exe");
            if (File.Exists(programFiles32Bit))
                return programFiles32Bit;

            _logger.Info($"GetEAInstallPath() - ea (x86) not found: '{programFiles32Bit}'");

            // Try to get from registry. Check HKCU first and then HKLM.
            var regPaths = new List<RegistryKey>();
            regPaths.Add(Registry.CurrentUser);
            regPaths.Add(Registry.LocalMachine);

            var installPath = string.Empty;

            foreach (RegistryKey p in regPaths)
            {
                _logger.Info($"GetEAInstallPath() - search reg-key: '{p}\\{"Software\\Sparx Systems\\EA64\\EA"}'");

                // Each hive is checked for the 64-bit key first, then the 32-bit key, with HKCU
                // before HKLM.
                var key = p.OpenSubKey("Software\\Sparx Systems\\EA64\\EA", false);
                if (key == null)
                {
                    _logger.Info($"GetEAInstallPath() - search reg-key: '{p}\\{"Software\\Sparx Systems\\EA400\\EA"}'");
                    key = p.OpenSubKey("Software\\Sparx Systems\\EA400\\EA", false);
                }

                if (key != null)
                {
                    if (key.GetValue("Install Path", string.Empty) is string path && !string.IsNullOrEmpty(path))
                    {
                        installPath = Path.Combine(path, "EA.exe");
                    }

                    // A path taken from the registry is kept even when the file is missing. A
                    // later hive can overwrite it, so the last candidate found may be returned
                    // even if it does not exist, and StartEaInstance checks for the file again.
                    if (!string.IsNullOrWhiteSpace(installPath) && File.Exists(installPath))
                    {
                        break;
                    }
                }
            }

            // The result is an empty string when no registry key holds an install path.
            return installPath;
        }
    }
}

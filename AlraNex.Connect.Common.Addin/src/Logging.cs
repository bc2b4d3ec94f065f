/*
 * Sets up NLog for the add-in, writes startup diagnostics and defines a buffering wrapper target.
 * InitLogging loads the base XML configuration from the executable's folder.
 * InitExtendedLoggingAsync can later replace that configuration outright with an extended one and
 * raises the static IsExtendedLoggingEnabled flag. LogSystemInfoAsync, LogEaInfo and LogFeatures
 * all write through the logger named "SystemLogger". The wrapper target keeps low-level events in
 * memory and passes them to its wrapped target only when an event at or above the major level
 * arrives; SystemLogger events are never buffered.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;
using NLog.Common;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace AlraNex.Connect.Common.Addin
{
    public static class Logging
    {
        /// <summary>
        /// Set only by InitExtendedLoggingAsync in this file, once an extended configuration has
        /// been loaded; it stays true even when the ExtendedApiLogger rule turns out to be missing.
        /// </summary>
        public static bool IsExtendedLoggingEnabled { get; set; } = false;

        public static void InitLogging()
        {
            // The file is looked up beside the running executable, not beside the add-in assembly,
            // so it must be deployed next to the host process.
            var configFile = Path.Combine(Path.GetDirectoryName(Environment.ProcessPath), "NLog.Addin.config");
            if (File.Exists(configFile))
            {
                // Makes a malformed configuration throw while loading instead of being ignored.
                LogManager.ThrowConfigExceptions = true;
                LogManager.Configuration = new XmlLoggingConfiguration(configFile);
                // Without this, loggers obtained earlier would keep the rules of the previous
                // configuration.
                LogManager.ReconfigExistingLoggers();
            }
            else
            {
                // There is no fallback configuration, so the caller has to handle this exception.
                throw new FileNotFoundException("Log configuration was not found, initialization of logging failed.", configFile);
            }
        }

        /// <summary>
        /// Replaces the active configuration with the extended file rather than adding to it, so
        /// rules found only in the base file stop applying. Any failure, including a missing file
        /// or a configuration parse error, ends in an error message box instead of propagating.
        /// </summary>
        public static async Task InitExtendedLoggingAsync(IMessageBoxService messageBoxService)
        {
            try
            {
                var extendedLogFile = "NLog.Addin.Extended.config";
                var extendedConfigFile = Path.Combine(Path.GetDirectoryName(Environment.ProcessPath), extendedLogFile);
                if (File.Exists(extendedConfigFile))
                {
                    LogManager.ThrowConfigExceptions = true;
                    LogManager.Configuration = new XmlLoggingConfiguration(extendedConfigFile);
                    LogManager.ReconfigExistingLoggers();
                    // This is written under the new configuration, so it goes wherever the
                    // extended file routes SystemLogger.
                    LogManager.GetLogger("SystemLogger").Info($"Enabled extended logger for current session using '{extendedLogFile}'");

                    Logging.IsExtendedLoggingEnabled = true;
                    // Only a rule whose name pattern is exactly "ExtendedApiLogger" passes this
                    // check; a wildcard rule such as "*" would fail it.
                    var apiLogger = LogManager.Configuration.LoggingRules.Any(l => l.LoggerNamePattern == "ExtendedApiLogger");
                    if (!apiLogger)
                    {
                        LogManager.GetLogger("SystemLogger").Info($"'ExtendedApiLogger' not configured in '{extendedLogFile}'");
                        await messageBoxService.ShowErrorAsync($"'ExtendedApiLogger' not configured in '{extendedLogFile}'", "EaAddin Error");
                        // Returns without the start message, but the extended configuration stays
                        // active.
                        return;
                    }

                    LogManager.GetLogger("ExtendedApiLogger").Debug("Started extended logging.");
                }
                else
                {
                    // This goes through the configuration that was already active, since nothing
                    // has been replaced yet.
                    LogManager.GetLogger("SystemLogger").Info($"Extended log configuration not found: '{extendedLogFile}'");
                    // Thrown only to reach the catch below, which turns it into a message box.
                    throw new FileNotFoundException("Log configuration was not found, initialization of logging failed.", extendedConfigFile);
                }
            }
            catch (Exception e)
            {
                await messageBoxService.ShowErrorAsync(e.Message, "Error initializing extended Logger");
            }
        }
        
        /// <summary>
        /// Runs on a thread-pool thread because it loads each referenced assembly to read its
        /// version. It logs the assembly name with its informational version, or the numeric
        /// assembly version when there is none, then one line per referenced assembly in name
        /// order.
        /// </summary>
        public static async Task LogSystemInfoAsync(Assembly assembly)
        {
            await Task.Run(() =>
            {
                var referencedAssemblies = assembly.GetReferencedAssemblies();

                var connectorVersion = assembly.GetName().Version.ToString();
                var informationalVersion =
                    assembly
                        .GetCustomAttributes<AssemblyInformationalVersionAttribute>()
                        .Select(x => x.InformationalVersion)
                        .FirstOrDefault() ?? connectorVersion;

                var logger = LogManager.GetLogger("SystemLogger");

                logger.Info($"{assembly.GetName().Name} V{informationalVersion}");
                logger.Info("--------------------Referenced Assemblies---------------------");

                foreach (var refAsm in referencedAssemblies.OrderBy(a => a.Name))
                {
                    try
                    {
                        // Loading pulls the assembly into the process as a side effect. If it
                        // cannot be loaded, or carries no informational version, the version
                        // recorded in the reference metadata is logged instead.
                        var loadedAssembly = System.Reflection.Assembly.Load(refAsm);
                        var loadedAssemblyVersionAttribute = loadedAssembly
                            .GetCustomAttributes<AssemblyInformationalVersionAttribute>()
                            .FirstOrDefault();

                        if (loadedAssemblyVersionAttribute != null)
                        {
                            logger.Info($"{refAsm.Name} ({loadedAssemblyVersionAttribute.InformationalVersion})");
                        }
                        else
                        {
                            logger.Info($"{refAsm.Name} ({refAsm.Version})");
                        }
                    }
                    catch
                    {
                        logger.Info($"{refAsm.Name} ({refAsm.Version})");
                    }
                }

                logger.Info("--------------------------------------------------------------");
            });
        }

        /// <summary>
        /// With a null repository the three labels are still logged, with empty values, because of
        /// the null-conditional calls.
        /// </summary>
        public static void LogEaInfo(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.IExtendedRepository repository)
        {
            var logger = LogManager.GetLogger("SystemLogger");
            logger.Info($"--------------------------------------------------------------");
            logger.Info("Enterprise Architect:");
            logger.Info($"LibraryVersion: {repository?.GetLibraryVersion()}");
            logger.Info($"EAEdition: {repository?.GetEAEdition()}");
            logger.Info($"EAEditionEx: {repository?.GetEAEditionEx()}");
            logger.Info($"--------------------------------------------------------------");
        }
        
        public static void LogFeatures(ISettingsService settingService)
        {
            var logger = LogManager.GetLogger("SystemLogger");
            // Enum.GetValues yields every declared feature, so a newly added feature appears in
            // the log without changing this method.
            foreach (Features.Feature feature in Enum.GetValues(typeof(Features.Feature)))
            {
                logger.Info($"{feature}: {settingService.IsFeatureEnabled(feature)}");
            }
        }
    }

    /// <summary>
    /// Registers the class with NLog under this name, so XML configurations can wrap another target
    /// with it.
    /// </summary>
    [Target("LogMinorsWhenMajorOccursWrapper", IsWrapper = true)]
    public class LogMinorsWhenMajorOccursWrapper : WrapperTargetBase
    {
        private LogLevel minorLevel;
        private LogLevel majorLevel;
        private int bufferLength;
        /// <summary>
        /// Guards Buffer, which Write reads and changes from whatever threads are logging.
        /// </summary>
        private volatile object m_LockObject = new object();
        private System.Collections.Generic.List<AsyncLogEventInfo> Buffer { get; set; }

        /// <summary>
        /// Configure min log level
        /// </summary>
        [System.ComponentModel.DefaultValue("Debug")]
        public string MinorLevel
        {
            get => this.minorLevel.Name;
            set => this.minorLevel = LogLevel.FromString(value);
        }

        /// <summary>
        /// Configure when major log actions that need the minor logs
        /// </summary>
        [System.ComponentModel.DefaultValue("Error")]
        public string MajorLevel
        {
            get => this.majorLevel.Name;
            set => this.majorLevel = LogLevel.FromString(value);
        }
        /// <summary>
        /// Configure length of buffered messages logged if error occurs
        /// </summary>
        public int BufferLength
        {
            get => this.bufferLength;
            set => this.bufferLength = value;
        }

        /// <summary>
        /// The parameterless constructor, used when the target comes from XML, leaves the wrapped
        /// target null for the configuration to fill and applies the defaults Debug, Error and
        /// 3000, which the properties may override.
        /// </summary>
        public LogMinorsWhenMajorOccursWrapper() : this(null, LogLevel.Debug, LogLevel.Error, 3000)
        {}
        /// <summary>
        /// Application-specific wrapper for logging
        /// </summary>
        /// <param name="name">Name for NLog</param>
        /// <param name="wrappedTarget">Wrapping target, has to be last in the rule</param>
        /// <param name="minorLevel">Level which triggers buffering instead of logging</param>
        /// <param name="majorLevel">Level which triggers release of buffer</param>
        /// <param name="bufferLength">buffer length</param>
        public LogMinorsWhenMajorOccursWrapper(string name, Target wrappedTarget, LogLevel minorLevel, LogLevel majorLevel, int bufferLength) : this(wrappedTarget, minorLevel, majorLevel, bufferLength)
        {
            this.Name = name;
        }

        /// <summary>
        /// Application-specific wrapper for logging
        /// </summary>
        /// <param name="wrappedTarget">Wrapping target, has to be last in the rule</param>
        /// <param name="minorLevel">Level which triggers buffering instead of logging</param>
        /// <param name="majorLevel">Level which triggers release of buffer</param>
        /// <param name="bufferLength">buffer length</param>
        public LogMinorsWhenMajorOccursWrapper(Target wrappedTarget, LogLevel minorLevel, LogLevel majorLevel, int bufferLength)
        {
            this.WrappedTarget = wrappedTarget;
            this.minorLevel = minorLevel;
            this.majorLevel = majorLevel;
            this.Buffer = new System.Collections.Generic.List<AsyncLogEventInfo>();
            this.BufferLength = bufferLength;
        }

        protected override void InitializeTarget()
        {
            // Blank levels or a zero buffer length stop initialization with a configuration error;
            // no default is substituted here.
            if (String.IsNullOrEmpty(this.MinorLevel))
            {
                throw new NLogConfigurationException($"{this.GetType().Name}(Name={this.Name}): MinorLevel not configured.");
            }
            if (String.IsNullOrEmpty(this.MajorLevel))
            {
                throw new NLogConfigurationException($"{this.GetType().Name}(Name={this.Name}): MajorLevel not configured.");
            }
            if (this.BufferLength == 0)
            {
                throw new NLogConfigurationException($"{this.GetType().Name}(Name={this.Name}): BufferLength not configured.");
            }

            base.InitializeTarget();
        }

        /// <summary>
        /// Events take one of three paths. At or below the minor level, and not from SystemLogger,
        /// they are buffered. At or above the major level they release the buffer and are then
        /// written. Anything in between is written at once. With Debug and Error, Trace and Debug
        /// are held, Info and Warn pass straight through, and an Error writes the held events ahead
        /// of itself.
        /// </summary>
        protected override void Write(AsyncLogEventInfo logEvent)
        {
            if (logEvent.LogEvent.Level <= this.minorLevel && logEvent.LogEvent.LoggerName != "SystemLogger")
            {
                // Renders layout values tied to the moment or thread of logging now, because the
                // event may be written much later from another thread.
                PrecalculateVolatileLayouts(logEvent.LogEvent);
                lock (this.m_LockObject)
                {
                    // Drops the oldest entries so the buffer never exceeds BufferLength; with
                    // 3000, the 3001st held event pushes out the first.
                    while (this.Buffer.Count >= this.BufferLength)
                    {
                        this.Buffer.RemoveAt(0);
                    }
                    this.Buffer.Add(logEvent);
                }
            }
            else if (logEvent.LogEvent.Level >= this.majorLevel)
            {
                AsyncLogEventInfo[] bufferedLogEvents;
                lock (this.m_LockObject)
                {
                    // The buffer is copied and cleared under the lock but written outside it, so
                    // new events can still be buffered during the write.
                    bufferedLogEvents = this.Buffer.ToArray();
                    this.Buffer.Clear();
                }

                this.WrappedTarget.WriteAsyncLogEvents(bufferedLogEvents);
                this.WrappedTarget.WriteAsyncLogEvent(logEvent);
                // The triggering event's continuation goes to Flush, so it completes once the
                // wrapped target has flushed.
                this.Flush(logEvent.Continuation);
            }
            else
            {
                this.WrappedTarget.WriteAsyncLogEvent(logEvent);
            }
        }
    }
}

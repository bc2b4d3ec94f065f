/*
 * Runs the Codebeamer add-in as its own process. Main adjusts the process for Mono and then calls
 * Run. Run reads EA's pipe name and process id from the arguments and builds the container with
 * BuildServices. It then resolves the single CodebeamerAddin, connects it over the pipe and parks
 * the main thread. BuildServices registers most services as singletons, and several interfaces
 * forward to one shared instance. The optional replace callback runs last, so a caller can
 * override any registration.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.ErrorHandling;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.Images;
using AlraNex.Connect.Common.Addin.Licensing;
using AlraNex.Connect.Common.Addin.Services;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.Licensing.RLM;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace AlraNex.Connect.Codebeamer.Addin;

/// <summary>
/// The AlraNex.Connect add-in for Codebeamer.
/// </summary>
public class CodebeamerAddin(
    IErrorHandler errorHandler,
    ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting> settingsService,
    IConnectorMappingStore<int, CodebeamerPackageConfiguration> connector,
    IAppHelperService appHelperService,
    IDialogService<CodebeamerUserSettings, CodebeamerServerSetting> dialogService,
    IAddinLicensing addinLicensing,
    ILoggerFactory loggerFactory,
    IPathProviderService pathProviderService,
    IEaOutputService eaOutput,
    INameAndLinkService nameAndLinkService,
    IServerInfoService<CodebeamerServerInfo> serverInfoService,
    IServiceProvider serviceProvider)
    : AddInBase<int, CodebeamerPackageConfiguration, CodebeamerUserSettings, CodebeamerServerSetting, CodebeamerServerInfo>(errorHandler, settingsService,
        connector, appHelperService, dialogService, addinLicensing, loggerFactory, pathProviderService, eaOutput, nameAndLinkService, serverInfoService,
        serviceProvider)
{
    protected override string ExternalIdTagName => "cb_id";

    /// <summary>
    /// Codebeamer has no feature beyond the licensed ones.
    /// </summary>
    protected override void InitializeConnectorFeatures()
    {
    }

    /// <summary>
    /// typeof ties the result to the assembly that declares CodebeamerAddin, whichever assembly
    /// calls this override.
    /// </summary>
    protected override Assembly GetExecutingAddinAssembly() => typeof(CodebeamerAddin).Assembly;
}

/// <summary>
/// The add-in executable: EA starts it with the name of EA's add-in pipe and EA's process id ("--extract" only extracts the
/// program and ends); it builds the container, creates the add-in and connects it to EA, and runs until EA disconnects.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The type "Mono.Runtime" resolves only when running on Mono, so this branch is skipped on
        // .NET.
        if (Type.GetType("Mono.Runtime") != null)
        {
            WpfOnMono.WpfTypes.Register();
            // Mono's process is mono itself: the files beside the executable are found beside this assembly.
            Polyfills.Polyfill.SetProcessPath(typeof(Program).Assembly.Location);
        }

        Run(args);
    }

    private static void Run(string[] args)
    {
        // args[1] must parse as an int, or int.Parse throws before anything is built. EA's bitness
        // is taken from this process's own bitness, and "--extract" may appear at any position.
        var services = BuildServices(int.Parse(args[1]), !Environment.Is64BitProcess, args.Contains("--extract"));
        // The pipe connection is awaited synchronously because Main is not async, and GetResult
        // rethrows a failure unwrapped.
        services.GetRequiredService<CodebeamerAddin>().ConnectAsync(args[0]).GetAwaiter().GetResult();
        // Blocks the main thread for good, so the process stays alive while the connected add-in
        // works on other threads.
        Thread.Sleep(Timeout.Infinite);
    }

    /// <param name="replace">Registrations that take the place of the add-in's own (e.g. a test's).</param>
    public static ServiceProvider BuildServices(int eaProcessId, bool eaProcessIs32bit = false, bool extractSingleExeMode = false, Action<IServiceCollection> replace = null)
    {
        // AddLogging provides the ILoggerFactory that CodebeamerAddin and CodebeamerAddinLicensing
        // take in their constructors.
        var services = new ServiceCollection().AddLogging();
        var appHelper = new AppHelperService(eaProcessId, eaProcessIs32bit, extractSingleExeMode);
        // One AppHelperService instance is registered under both interfaces, so UI-thread
        // invocation and app help share its state.
        services.AddSingleton<IAppHelperService>(appHelper).AddSingleton<IInvokeUIThreadService>(appHelper);
        services.AddSingleton<INameAndLinkService, CodebeamerNameAndLinkService>().AddSingleton<IFileNameProvider, CodebeamerFileNameProvider>();
        services.AddSingleton<IMessageBoxService, MessageBoxService>().AddSingleton<LicenseControllerSettings>();
        // The factories resolve the single EaOutputService, so IEaOutputService and IMessageWriter
        // write through the same object.
        services.AddSingleton<EaOutputService>().AddSingleton<IEaOutputService>(s => s.GetRequiredService<EaOutputService>())
            .AddSingleton<IMessageWriter>(s => s.GetRequiredService<EaOutputService>());
        // ActivatorUtilities passes the connector id as an extra constructor argument and takes
        // the other parameters from the container.
        services.AddSingleton<IPathProviderService>(s => ActivatorUtilities.CreateInstance<PathProviderService>(s, CodebeamerNameAndLinkService.Id));
        services.AddSingleton<ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting>, CodebeamerSettingsService>()
            .AddSingleton<ISettingsService>(s => s.GetRequiredService<ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting>>());
        services.AddSingleton<IDialogService<CodebeamerUserSettings, CodebeamerServerSetting>, DialogService<CodebeamerUserSettings, CodebeamerServerSetting>>()
            .AddSingleton<IDialogService>(s => s.GetRequiredService<IDialogService<CodebeamerUserSettings, CodebeamerServerSetting>>());
        // All three registrations resolve to one CodebeamerServerInfoService, so server info is
        // held in one place whichever interface is asked.
        services.AddSingleton<CodebeamerServerInfoService>()
            .AddSingleton<IServerInfoService<CodebeamerServerInfo>>(s => s.GetRequiredService<CodebeamerServerInfoService>())
            .AddSingleton<IServerInfoService<CodebeamerServerSetting, CodebeamerServerInfo>>(s => s.GetRequiredService<CodebeamerServerInfoService>());
        services.AddSingleton<IAddinLicensing, CodebeamerAddinLicensing>().AddSingleton<IErrorHandler, ErrorHandler>();
        services.AddSingleton<IMappingConfigurationStore<CodebeamerPackageConfiguration>, CodebeamerMappingConfigurationStore>();
        // CodebeamerConnector is created once and serves both as the mapping store the add-in
        // takes and as IConnector<int>.
        services.AddSingleton<CodebeamerConnector>()
            .AddSingleton<IConnectorMappingStore<int, CodebeamerPackageConfiguration>>(s => s.GetRequiredService<CodebeamerConnector>())
            .AddSingleton<IConnector<int>>(s => s.GetRequiredService<CodebeamerConnector>());
        services.AddSingleton<IDiagramImagesExtractor, DiagramImagesExtractor<CodebeamerUserSettings, CodebeamerServerSetting>>();
        // These take EA's repository in their constructors: created when a job needs them.
        services.AddTransient<IDeletedElementService, DeletedElements>().AddTransient<ISuspectedFlagService, SuspectedFlags>()
            .AddTransient<ILogFileExporter, LogFileExporter>();
        // Transient, so each resolution gets a fresh view model and no dialog state carries over
        // between openings.
        services.AddTransient<IUpdateMappingViewModel<int>, UpdateMappingViewModel<int, CodebeamerUserSettings, CodebeamerServerSetting>>()
            .AddTransient<CodebeamerServerConfigurationViewModel>();
        // The add-in is registered under its concrete type, which is how Run resolves it.
        services.AddSingleton<ISyncIssueResolver<int>, AddinIssueResolver<int>>().AddSingleton<CodebeamerAddin>();
        // Called after every default registration; the last registration of a service type is the
        // one a single resolution returns, so these replace the defaults.
        replace?.Invoke(services);
        return services.BuildServiceProvider();
    }
}

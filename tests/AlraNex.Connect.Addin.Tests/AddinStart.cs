using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Addin;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Services;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Connector.Contract;
using Castle.DynamicProxy;
using CodebeamerServer;
using EnterpriseArchitect;
using Newtonsoft.Json.Linq;
using Nito.AsyncEx;
using Program = AlraNex.Connect.Codebeamer.Addin.Program;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using Microsoft.Extensions.DependencyInjection;

// One test at a time: each makes its database from PostgreSQL's template, which a concurrent CREATE DATABASE may hold.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AlraNex.Connect.Addin.Tests
{
    /// <summary>
    /// The add-in as its Main starts it (under Mono as there: WPF's type names, files beside the add-in), connected to the EA
    /// stand-in over a fresh sample database, with EA_Connect raised. The user's settings and logs are in a temporary folder;
    /// message boxes are recorded (no WPF window runs here) and answered with their first button; of the dialog service's
    /// windows, the progress bars do nothing, the statistics and update-mapping windows confirm.
    /// </summary>
    public sealed class AddinStart : IInterceptor, IAsyncDisposable
    {
        public const string MainMenu = "-AlraNex.Connect";

        static AddinStart()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                WpfOnMono.WpfTypes.Register();
                // The add-in's files are beside it in the test folder (xunit runs shadow copies of the assemblies).
                Polyfills.Polyfill.SetProcessPath(Path.Combine(AppContext.BaseDirectory, "AlraNex.Connect.Addin.exe"));
            }

            // Mono's application data folders (settings, logs, the credential store's file).
            var user = Path.Combine(Path.GetTempPath(), "addin-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", user);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(user, "data"));
        }

        private readonly string _pipeName = "EaAddinStart" + Guid.NewGuid().ToString("N");

        private AddinStart(IExtendedRepository repository)
        {
            Ea = new EaHost(_pipeName, repository ?? Database.Repository);
            var appHelper = new AppHelper();
            Services = Program.BuildServices(0, replace: s => s.AddSingleton(Generator.CreateInterfaceProxyWithoutTarget<IMessageBoxService>(this))
                .AddSingleton<IAppHelperService>(appHelper).AddSingleton<IInvokeUIThreadService>(appHelper)
                .AddSingleton<IDialogService<CodebeamerUserSettings, CodebeamerServerSetting>>(p => ActivatorUtilities.CreateInstance<Dialogs>(p, this)));
            Addin = Services.GetRequiredService<CodebeamerAddin>();
        }

        public EaDatabase Database { get; } = new();

        public EaHost Ea { get; }

        public ServiceProvider Services { get; }

        public CodebeamerAddin Addin { get; }

        /// <summary>The message boxes shown: "ShowInfoAsync: text".</summary>
        public List<string> MessageBoxes { get; } = new();

        /// <summary>The mapping the user saves in the update-mapping window (null: the one shown).</summary>
        public string EditedMapping { get; set; }

        /// <summary>The Codebeamer stand-in, once <see cref="ConnectCodebeamerAsync"/> made it the active server.</summary>
        public Server Codebeamer { get; private set; }

        public string CodebeamerUrl { get; private set; }

        private static readonly ProxyGenerator Generator = new();

        public static async Task<AddinStart> StartAsync(IExtendedRepository repository = null)
        {
            var start = new AddinStart(repository);
            await start.Ea.StartAsync();
            await start.Addin.ConnectAsync(start._pipeName);
            await start.CallAsync<object>("EA_Connect");
            for (var i = 0; i < 100 && (await start.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", "")).Length == 0; i++)
                await Task.Delay(100);
            return start;
        }

        public Task<T> CallAsync<T>(string method, params string[] args) => Ea.CallAddinAsync<T>(method, args);

        /// <summary>Selects the object in EA's project browser and tells the add-in.</summary>
        public Task SelectAsync(string guid)
        {
            Database.Repository.ShowInProjectView(guid);
            return CallAsync<object>("EA_OnContextItemChanged");
        }

        public Task ClickAsync(string item, string menu = MainMenu) => CallAsync<object>("EA_MenuClick", "MainMenu", menu, item);

        /// <summary>Waits until a message box's text contains the text.</summary>
        public async Task<string> MessageBoxAsync(string text)
        {
            for (var i = 0; i < 300; i++, await Task.Delay(100))
            {
                lock (MessageBoxes)
                {
                    if (MessageBoxes.FirstOrDefault(m => m.Contains(text)) is { } shown)
                        return shown;
                }
            }

            throw new TimeoutException($"No message box with '{text}': {string.Join(" / ", MessageBoxes)}");
        }

        /// <summary>
        /// Starts the Codebeamer stand-in and saves it, as the settings dialog does, as the default server with admin's
        /// credentials; returns when the add-in has checked it.
        /// </summary>
        public async Task ConnectCodebeamerAsync()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Codebeamer = new Server(port, Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json")));
            Codebeamer.Start();
            CodebeamerUrl = $"http://127.0.0.1:{port}/cb/";
            var settings = Services.GetRequiredService<ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting>>();
            var server = new CodebeamerServerSetting { ServerUrl = CodebeamerUrl, AuthenticationType = AuthenticationType.UsernameAndPassword };
            server.SetCredentialManagerId();
            server.UsernameCredentials.Set("admin", "admin");
            await settings.SaveSettingsAsync(server);
            await settings.SetDefaultServerAsync(server);
            var serverInfo = Services.GetRequiredService<IServerInfoService<CodebeamerServerInfo>>();
            for (var i = 0; i < 100 && serverInfo.ActiveServerInfo == null; i++)
                await Task.Delay(100);
        }

        /// <summary>The items of the tracker on the Codebeamer stand-in.</summary>
        public async Task<JToken[]> CodebeamerItemsAsync(int trackerId) =>
            JObject.Parse(await CodebeamerAsync("admin-token", HttpMethod.Get, $"items/query?pageSize=500&queryString=tracker.id IN ({trackerId})"))["items"].ToArray();

        /// <summary>A call of the user of the token to the Codebeamer stand-in's REST API.</summary>
        public async Task<string> CodebeamerAsync(string token, HttpMethod method, string route, string json = null)
        {
            using var client = new HttpClient();
            using var request = new HttpRequestMessage(method, $"{Codebeamer.ApiUrl}/v3/{route}");
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            if (json != null)
                request.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
            using var response = await client.SendAsync(request);
            return await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
        }

        /// <summary>EA's output tab of the add-in.</summary>
        public string Output
        {
            get
            {
                lock (Database.Repository.Output)
                    return string.Join(Environment.NewLine, Database.Repository.Output.SelectMany(tab => tab.Value));
            }
        }

        void IInterceptor.Intercept(IInvocation invocation)
        {
            lock (MessageBoxes)
                MessageBoxes.Add($"{invocation.Method.Name}: {invocation.Arguments.FirstOrDefault()}");
            invocation.ReturnValue = Nothing.Default(invocation.Method.ReturnType);
        }

        /// <summary>The dialog service's windows as the user answers them; its other calls are the add-in's own.</summary>
        private sealed class Dialogs(AddinStart start, IServiceProvider serviceProvider, IAppHelperService appHelperService,
            ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting> settingsService, IMessageBoxService messageBoxService, INameAndLinkService nameAndLinkService)
            : DialogService<CodebeamerUserSettings, CodebeamerServerSetting>(serviceProvider, appHelperService, settingsService, messageBoxService, nameAndLinkService),
                IDialogService<CodebeamerUserSettings, CodebeamerServerSetting>, IDialogService
        {
            public new IExtendedProgressBarScope ShowExtendedProgressBar(string text) => (IExtendedProgressBarScope)Nothing.Default(typeof(IExtendedProgressBarScope));

            public new Task<bool?> ShowStatisticsToUserAsync<TWindow>(IDialogViewModelBase<bool> configurationViewModel) where TWindow : Window, new() =>
                Task.FromResult<bool?>(true);

            public new Task<(bool result, string mappingString)> ShowUpdateMappingDialogAsync<TExternalId>(string mappingString, TExternalId externalId, bool isExport) =>
                Task.FromResult((true, start.EditedMapping ?? mappingString));
        }

        /// <summary>The add-in's helper whose progress bars and wait cursor (windows) do nothing.</summary>
        private sealed class AppHelper() : AppHelperService(0, false, false), IAppHelperService
        {
            public new IProgressBarScope ShowProgressBar(string text) => (IProgressBarScope)Nothing.Default(typeof(IProgressBarScope));

            public new IProgressBarScope ShowProgressBar() => ShowProgressBar("");

            public new IWaitCursorScope ShowWaitCursor() => (IWaitCursorScope)Nothing.Default(typeof(IWaitCursorScope));
        }

        /// <summary>Does nothing: a call answers its type's default, an empty task, an open gate or another such object.</summary>
        private sealed class Nothing : IInterceptor
        {
            public void Intercept(IInvocation invocation) => invocation.ReturnValue = Default(invocation.Method.ReturnType);

            public static object Default(Type type) =>
                type == typeof(Task) ? Task.CompletedTask
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>)
                    ? typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GenericTypeArguments).Invoke(null, [Default(type.GenericTypeArguments[0])])
                : type == typeof(AsyncManualResetEvent) ? new AsyncManualResetEvent(true)
                : type.IsInterface ? Generator.CreateInterfaceProxyWithoutTarget(type, new Nothing())
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        public async ValueTask DisposeAsync()
        {
            // EA's disconnect, as at EA's end: the add-in lets its link client go (which otherwise keeps the test host alive on
            // another test's link pipe) and closes its pipe; its shutdown would end the test host, so it is cleared first.
            Addin.ShutdownAction = null;
            _ = CallAsync<object>("EA_Disconnect");
            await Task.Delay(500);
            await Ea.DisposeAsync();
            // A job may still be in a repository call that EA answers from the database.
            await Task.Delay(1000);
            Services.Dispose();
            Codebeamer?.Dispose();
            Database.Dispose();
        }
    }
}

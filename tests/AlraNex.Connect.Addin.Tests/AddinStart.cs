using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Addin;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using Castle.DynamicProxy;
using EnterpriseArchitect;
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
    /// message boxes are recorded (no WPF window runs here) and answered with their first button.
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
            Services = Program.BuildServices(0, replace: s => s.AddSingleton(new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IMessageBoxService>(this)));
            Addin = Services.GetRequiredService<CodebeamerAddin>();
        }

        public EaDatabase Database { get; } = new();

        public EaHost Ea { get; }

        public ServiceProvider Services { get; }

        public CodebeamerAddin Addin { get; }

        /// <summary>The message boxes shown: "ShowInfoAsync: text".</summary>
        public List<string> MessageBoxes { get; } = new();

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
            for (var i = 0; i < 150; i++, await Task.Delay(100))
            {
                lock (MessageBoxes)
                {
                    if (MessageBoxes.FirstOrDefault(m => m.Contains(text)) is { } shown)
                        return shown;
                }
            }

            throw new TimeoutException($"No message box with '{text}': {string.Join(" / ", MessageBoxes)}");
        }

        void IInterceptor.Intercept(IInvocation invocation)
        {
            lock (MessageBoxes)
                MessageBoxes.Add($"{invocation.Method.Name}: {invocation.Arguments.FirstOrDefault()}");
            var type = invocation.Method.ReturnType;
            invocation.ReturnValue = type == typeof(Task) ? Task.CompletedTask
                : type.IsGenericType ? typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type.GenericTypeArguments).Invoke(null, [Activator.CreateInstance(type.GenericTypeArguments[0])])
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
            Database.Dispose();
        }
    }
}

using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using AlraNex.Connect.Codebeamer.Addin;
using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Authentication;
using CodebeamerServer;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using EnterpriseArchitect;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlraNex.Connect.Addin.Tests
{
    /// <summary>The user's jobs, from the add-in that Main's container builds, driven as EA drives it.</summary>
    public class AddinJobTests
    {
        [Fact]
        public async Task TheMenuListsItsItemsInOrderAndTheRefusedLicenceDisablesTheLicensedOnes()
        {
            string settingsFile;
            await using (var addin = await AddinStart.StartAsync())
            {
                await addin.SelectAsync(EaDatabase.RequirementsPackage);
                Assert.Equal([AddinStart.MainMenu], await addin.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", ""));
                Assert.Equal(["Import from Codebeamer", "Export to Codebeamer", "Attach diagrams to Codebeamer", "-", "Remove suspected flag", "-Deleted elements",
                        "-", "Open in Codebeamer", "Update mapping for package...", "Validate mapping for package", "Codebeamer server settings...", "-", "-Diagnostics",
                        "-", "Online help", "License", "What's new?", "About..."],
                    await addin.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", AddinStart.MainMenu));
                Assert.Equal([false, false], await addin.CallAsync<bool[]>("EA_GetMenuState", "MainMenu", AddinStart.MainMenu, "Export to Codebeamer"));
                Assert.Equal([true, false], await addin.CallAsync<bool[]>("EA_GetMenuState", "MainMenu", AddinStart.MainMenu, "Codebeamer server settings..."));
                Assert.Equal([true, false], await addin.CallAsync<bool[]>("EA_GetMenuState", "MainMenu", "-Diagnostics", "Extended logging"));
                settingsFile = addin.Services.GetRequiredService<IPathProviderService>().UserSettingsFile;
            }

            // "What's new?" is left out for a user who never wants to see it.
            var settings = JObject.Parse(File.ReadAllText(settingsFile));
            settings["NeverShowWhatsNew"] = true;
            File.WriteAllText(settingsFile, settings.ToString());
            await using (var addin = await AddinStart.StartAsync())
                Assert.DoesNotContain("What's new?", await addin.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", AddinStart.MainMenu));
            settings["NeverShowWhatsNew"] = false;
            File.WriteAllText(settingsFile, settings.ToString());
        }

        [Fact]
        public async Task OpeningAQeaModelIsRefusedWithItsMessage()
        {
            var model = Path.Combine(Path.GetTempPath(), "Model.qea");
            File.WriteAllText(model, "");
            await using var addin = await AddinStart.StartAsync(new FileModel(model));

            await addin.CallAsync<object>("EA_FileOpen");

            Assert.Contains("file model other than .eapx", await addin.MessageBoxAsync("ShowInfoAsync"));
        }

        [Fact]
        public async Task RemovingSuspectedFlagsFromBehindTheRefusedLicenceTakesTheStereotypeFromThePackagesConnectors()
        {
            const string trace = "{6F1A2B3C-0000-4000-8000-000000000030}";
            await using var addin = await AddinStart.StartAsync();
            var repository = addin.Database.Repository;
            var connector = repository.GetConnectorByGuid(trace);
            connector.StereotypeEx = "trace,suspected";
            repository.Update.Connector(connector);
            await addin.SelectAsync(EaDatabase.RequirementsPackage);

            await addin.ClickAsync("Remove suspected flag");

            for (var i = 0; i < 50 && repository.GetConnectorByGuid(trace).StereotypeEx.Contains("suspected"); i++)
                await Task.Delay(100);
            Assert.Equal("trace", repository.GetConnectorByGuid(trace).StereotypeEx);
        }

        [Fact]
        public async Task ExtendedLoggingIsTurnedOnAfterTheWarningIsConfirmedAndShowsChecked()
        {
            await using var addin = await AddinStart.StartAsync();

            await addin.ClickAsync("Extended logging", "-Diagnostics");

            Assert.StartsWith("ShowWarningAsync", await addin.MessageBoxAsync("xtended"));
            for (var i = 0; i < 50 && !Common.Addin.Logging.IsExtendedLoggingEnabled; i++)
                await Task.Delay(100);
            Assert.True(Common.Addin.Logging.IsExtendedLoggingEnabled, string.Join(" / ", addin.MessageBoxes));
            Assert.Equal([true, true], await addin.CallAsync<bool[]>("EA_GetMenuState", "MainMenu", "-Diagnostics", "Extended logging"));
        }

        [Fact]
        public async Task TheLicenceDialogIsAWpfWindowWhoseFailureIsShownAsAnError()
        {
            await using var addin = await AddinStart.StartAsync();

            await addin.ClickAsync("License");

            Assert.StartsWith("ShowErrorAsync", await addin.MessageBoxAsync("Topmost"));
        }

        [Fact]
        public async Task AfterPostInitialisedTheUpdateCheckFindsANewerVersionAndAddsTheUpdateItem()
        {
            using var site = new HttpListener { Prefixes = { ConfigurationManager.AppSettings["UpdateBaseUrl"] + "/" } };
            site.Start();
            _ = site.GetContextAsync().ContinueWith(t =>
            {
                using var response = t.Result.Response;
                var feed = Encoding.UTF8.GetBytes("<item><version>99.0</version><url>u</url><changelog>c</changelog></item>");
                response.OutputStream.Write(feed, 0, feed.Length);
            });
            await using var addin = await AddinStart.StartAsync();

            await addin.CallAsync<object>("EA_OnPostInitialized");

            string[] items = [];
            for (var i = 0; i < 50 && !items.Contains("Update available"); i++, await Task.Delay(100))
                items = await addin.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", AddinStart.MainMenu);
            Assert.Equal(["About...", "-", "Update available"], items.Skip(items.Length - 3));
        }

        [Fact]
        public async Task SavedServerSettingsMakeTheCodebeamerServerActiveAndValidAndAnImportedElementOpensAtItsItem()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var codebeamer = new Server(port, Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json")));
            codebeamer.Start();
            await using var addin = await AddinStart.StartAsync();
            var settings = addin.Services.GetRequiredService<ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting>>();
            var serverInfo = addin.Services.GetRequiredService<IServerInfoService<CodebeamerServerSetting, CodebeamerServerInfo>>();

            // What the settings dialog saves: the server with its credentials, made the default.
            var server = new CodebeamerServerSetting { ServerUrl = $"http://127.0.0.1:{port}/cb/", AuthenticationType = AuthenticationType.UsernameAndPassword };
            server.SetCredentialManagerId();
            server.UsernameCredentials.Set("admin", "admin");
            await settings.SaveSettingsAsync(server);
            await settings.SetDefaultServerAsync(server);
            for (var i = 0; i < 100 && serverInfo.ActiveServerInfo == null; i++)
                await Task.Delay(100);

            Assert.True(settings.SettingsAreValid());
            Assert.True(serverInfo.ActiveServerInfo.IsValid, serverInfo.ActiveServerInfo.ServerMessage);
            var repository = addin.Database.Repository;
            var package = repository.GetPackageByGuid(EaDatabase.RequirementsPackage, false);
            repository.Add.TaggedValue(EaDatabase.RequirementsPackage, ObjectType.otPackage, "projectId", "1");
            repository.Add.TaggedValue(EaDatabase.RequirementsPackage, ObjectType.otPackage, "trackerId", "10");
            repository.Add.TaggedValue(EaDatabase.Login, ObjectType.otElement, "cb_id", "1000");
            var url = await addin.Services.GetRequiredService<CodebeamerConnector>().GetBrowserUrlFromElementAsync(package, repository.GetElementByGuid(EaDatabase.Login, false));
            Assert.Equal($"http://127.0.0.1:{port}/cb/issue/1000", url);
        }

        [Fact]
        public void DeletedElementsBelowTheirProgressWindowLoseTheStereotypeOrTheirRows()
        {
            using var database = new EaDatabase();
            var repository = database.Repository;
            foreach (var guid in new[] { EaDatabase.Login, EaDatabase.AuditLog })
            {
                var element = repository.GetElementByGuid(guid, false);
                element.StereotypeEx = "deleted";
                repository.Update.Element(element);
            }

            var login = ItemCleanup.Create(new GuidItem { Guid = EaDatabase.Login, ObjType = ObjectType.otElement }, repository);
            Assert.True(login.HasMetadataValueForTag("deleted") && login.RemoveMetadataValueForTag("deleted"));
            Assert.DoesNotContain("deleted", repository.GetElementByGuid(EaDatabase.Login, false).StereotypeEx);
            ItemCleanup.Create(new GuidItem { Guid = EaDatabase.AuditLog, ObjType = ObjectType.otElement }, repository).DeleteItemFromDb();
            Assert.Null(repository.GetElementByGuid(EaDatabase.AuditLog, false));
        }

        /// <summary>An EA model in a file: only its connection string is read.</summary>
        private sealed class FileModel(string file) : EaRepository("", "File model"), IExtendedRepository
        {
            public new string GetConnectionString() => file;
        }
    }
}

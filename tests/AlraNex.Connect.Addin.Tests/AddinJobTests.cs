using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using AlraNex.Connect.Codebeamer.Addin;
using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Authentication;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using System.Linq;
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
        /// <summary>
        /// The update site's address, read once as the add-in's update check does (under Mono the test host's application
        /// settings read empty after an import or export has run).
        /// </summary>
        private static readonly string UpdateBaseUrl = ConfigurationManager.AppSettings["UpdateBaseUrl"];

        /// <summary>
        /// The top-level call with an empty menu name gives the single entry, and the second call
        /// lists its items; "-" is a separator and a leading "-" names a submenu. EA_GetMenuState
        /// answers two flags, and Export answers both false while the settings and Extended logging
        /// items answer [true, false].
        /// </summary>
        [Fact]
        public async Task TheMenuListsItsItemsInOrderAndTheRefusedLicenceDisablesTheLicensedOnes()
        {
            // Declared outside the first using block because the file is edited between starts,
            // each after the add-in that read it has been disposed.
            string settingsFile;
            // StartAsync returns only once EA_GetMenuItems answers a non-empty top menu, or after
            // 100 tries.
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
                // Read while the service provider is alive; disposing the add-in at the end of
                // this block disposes its services.
                settingsFile = addin.Services.GetRequiredService<IPathProviderService>().UserSettingsFile;
            }

            // "What's new?" is left out for a user who never wants to see it.
            var settings = JObject.Parse(File.ReadAllText(settingsFile));
            // The flag only takes effect on the next start, so it is written before the add-in is
            // started again.
            settings["NeverShowWhatsNew"] = true;
            File.WriteAllText(settingsFile, settings.ToString());
            await using (var addin = await AddinStart.StartAsync())
                Assert.DoesNotContain("What's new?", await addin.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", AddinStart.MainMenu));
            // Reset so that the next start's settings match the defaults again.
            settings["NeverShowWhatsNew"] = false;
            File.WriteAllText(settingsFile, settings.ToString());

            // A settings file that is no JSON is set aside, so the next start writes the defaults.
            File.WriteAllText(settingsFile, "{");
            // The unreadable file is expected to be renamed to its own name plus "_", some suffix
            // and ".renamed"; Assert.Single also fails if an earlier run left such a file in the
            // folder.
            await using (var addin = await AddinStart.StartAsync())
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(settingsFile), Path.GetFileName(settingsFile) + "_*.renamed"));
            // After that start the settings file is no longer under its original name.
            Assert.False(File.Exists(settingsFile));
        }

        [Fact]
        public async Task OpeningAQeaModelIsRefusedWithItsMessage()
        {
            // The file is empty; only its path reaches the add-in, through FileModel's connection
            // string.
            var model = Path.Combine(Path.GetTempPath(), "Model.qea");
            File.WriteAllText(model, "");
            // FileModel replaces the sample database's repository, so EA_FileOpen sees a model
            // whose connection string ends in .qea.
            await using var addin = await AddinStart.StartAsync(new FileModel(model));

            await addin.CallAsync<object>("EA_FileOpen");

            // MessageBoxAsync polls up to 300 times 100 ms and returns the first recorded box
            // containing the text.
            Assert.Contains("file model other than .eapx", await addin.MessageBoxAsync("ShowInfoAsync"));

            // A classic .eap file, a JET database as .eapx, is a model the add-in works on.
            var eap = Path.ChangeExtension(model, ".eap");
            File.WriteAllText(eap, "");
            await using var eapAddin = await AddinStart.StartAsync(new FileModel(eap));
            // Checked through the service directly, since EA_FileOpen only shows the refusal case
            // in a message box.
            Assert.True(await eapAddin.Services.GetRequiredService<IPathProviderService>().ConnectionStringIsValidAsync(showWarnings: true));
        }

        [Fact]
        public async Task RemovingSuspectedFlagsFromBehindTheRefusedLicenceTakesTheStereotypeFromThePackagesConnectors()
        {
            // The GUID of a trace connector in the sample database that the Requirements package
            // holds.
            const string trace = "{6F1A2B3C-0000-4000-8000-000000000030}";
            await using var addin = await AddinStart.StartAsync();
            var repository = addin.Database.Repository;
            var connector = repository.GetConnectorByGuid(trace);
            // StereotypeEx holds the comma-separated stereotype list, so the connector now carries
            // both stereotypes.
            connector.StereotypeEx = "trace,suspected";
            repository.Update.Connector(connector);
            await addin.SelectAsync(EaDatabase.RequirementsPackage);

            await addin.ClickAsync("Remove suspected flag");

            // Polls up to 5 s (50 × 100 ms) for the asynchronous job to take the stereotype off.
            for (var i = 0; i < 50 && repository.GetConnectorByGuid(trace).StereotypeEx.Contains("suspected"); i++)
                await Task.Delay(100);
            // Only "suspected" is removed; "trace" must stay.
            Assert.Equal("trace", repository.GetConnectorByGuid(trace).StereotypeEx);
        }

        [Fact]
        public async Task ExtendedLoggingIsTurnedOnAfterTheWarningIsConfirmedAndShowsChecked()
        {
            await using var addin = await AddinStart.StartAsync();

            // A submenu's item is clicked with the submenu's name, "-Diagnostics", as the menu
            // argument.
            await addin.ClickAsync("Extended logging", "-Diagnostics");

            // "xtended" matches both "Extended" and "extended", so the box is found whichever case
            // its text uses.
            Assert.StartsWith("ShowWarningAsync", await addin.MessageBoxAsync("xtended"));
            // Logging.IsExtendedLoggingEnabled is static, so the setting is observed across the
            // whole test host.
            for (var i = 0; i < 50 && !Common.Addin.Logging.IsExtendedLoggingEnabled; i++)
                await Task.Delay(100);
            // On failure the recorded boxes are joined into the message to show what was asked
            // instead.
            Assert.True(Common.Addin.Logging.IsExtendedLoggingEnabled, string.Join(" / ", addin.MessageBoxes));
            Assert.Equal([true, true], await addin.CallAsync<bool[]>("EA_GetMenuState", "MainMenu", "-Diagnostics", "Extended logging"));
        }

        [Fact]
        public async Task TheLicenceDialogIsAWpfWindowWhoseFailureIsShownAsAnError()
        {
            await using var addin = await AddinStart.StartAsync();

            await addin.ClickAsync("License");

            // The error's text is matched on "Topmost", which the window's failure yields here.
            Assert.StartsWith("ShowErrorAsync", await addin.MessageBoxAsync("Topmost"));
        }

        [Fact]
        public async Task AfterPostInitialisedTheUpdateCheckFindsANewerVersionAndAddsTheUpdateItem()
        {
            // UpdateBaseUrl is read once at class load; the trailing "/" is required of an
            // HttpListener prefix.
            using var site = new HttpListener { Prefixes = { UpdateBaseUrl + "/" } };
            site.Start();
            // Only the first request is answered: a single GetContextAsync, whose continuation
            // writes a one-item feed with version 99.0.
            _ = site.GetContextAsync().ContinueWith(t =>
            {
                // Disposing the response closes it and sends the written feed.
                using var response = t.Result.Response;
                var feed = Encoding.UTF8.GetBytes("<item><version>99.0</version><url>u</url><changelog>c</changelog></item>");
                response.OutputStream.Write(feed, 0, feed.Length);
            });
            await using var addin = await AddinStart.StartAsync();

            // EA_OnPostInitialized starts the update check in the background.
            await addin.CallAsync<object>("EA_OnPostInitialized");

            string[] items = [];
            // The delay sits in the loop's iterator, so each of up to 50 reads of the menu is
            // followed by 100 ms.
            for (var i = 0; i < 50 && !items.Contains("Update available"); i++, await Task.Delay(100))
                items = await addin.CallAsync<string[]>("EA_GetMenuItems", "MainMenu", AddinStart.MainMenu);
            // The update item is expected last, after "About..." and a separator.
            Assert.Equal(["About...", "-", "Update available"], items.Skip(items.Length - 3));
        }

        [Fact]
        public async Task SavedServerSettingsMakeTheCodebeamerServerActiveAndValidAndAnImportedElementOpensAtItsItem()
        {
            await using var addin = await ConfiguredAsync(10, ImportMapping);
            var serverInfo = addin.Services.GetRequiredService<IServerInfoService<CodebeamerServerSetting, CodebeamerServerInfo>>();
            Assert.True(addin.Services.GetRequiredService<ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting>>().SettingsAreValid());
            Assert.True(serverInfo.ActiveServerInfo.IsValid, serverInfo.ActiveServerInfo.ServerMessage);

            var repository = addin.Database.Repository;
            // Tagging Login with cb_id 1000 links it to item 1000 without an import.
            repository.Add.TaggedValue(EaDatabase.Login, ObjectType.otElement, "cb_id", "1000");
            Assert.Equal($"{addin.CodebeamerUrl}issue/1000", await BrowserUrlAsync(addin, EaDatabase.Login));
        }

        [Fact]
        public async Task ImportTakesTheTrackersItemsIntoThePackageWithTheirFieldsHierarchyAndIdsAndNamesThemInTheOutput()
        {
            await using var addin = await ConfiguredAsync(10, ImportMapping);

            await addin.ClickAsync("Import from Codebeamer");

            // The finish box is matched by prefix; its full text may continue.
            Assert.StartsWith("ShowMessageBoxAsync: Import from server finished.", await addin.MessageBoxAsync("Import from server"));
            var repository = addin.Database.Repository;
            var root = Assert.Single(Elements(repository, repository.GetPackageByGuid(EaDatabase.RequirementsPackage, true).Elements), e => e.Name == "Root requirement");
            Assert.Equal("1000", TagValue(root, "cb_id"));
            // Sorted by name because the children's order in the package is not asserted.
            Assert.Equal(["Child A", "Child B"], Elements(repository, root.Elements).Select(e => e.Name).OrderBy(n => n));
            Assert.Contains("Finished Import", addin.Output);

            // A second import takes the server's change and marks the item deleted there.
            await addin.CodebeamerAsync("admin-token", HttpMethod.Delete, "items/1002");
            // Cleared so the next wait finds the second import's box, not the first one's.
            addin.MessageBoxes.Clear();
            await addin.ClickAsync("Import from Codebeamer");

            await addin.MessageBoxAsync("Import from server");
            // Child B stays in the package but gets the "deleted" stereotype.
            Assert.Equal("deleted", Assert.Single(Elements(repository, root.Elements), e => e.Name == "Child B").Stereotype);
        }

        [Fact]
        public async Task ExportWritesThePackagesRequirementsWithTheirFieldsMappedLinkAndUmlTypesAndAgainOnlyWhatChangedInEa()
        {
            // Tracker 11 with the export mapping, which adds link and diagram rules.
            await using var addin = await ConfiguredAsync(11, ExportMapping);
            // A second existing item, so that the order check shows the exported items placed
            // after both.
            await addin.CodebeamerAsync("admin-token", HttpMethod.Post, "trackers/11/items", "{\"name\":\"Second task\"}");

            var items = await ExportAsync(addin);

            var login = Item(items, "Login");
            Assert.Equal("A user logs in with name and password.", (string)login["description"]);
            // Field 10004 is the link field named in the export mapping's link rule; Session
            // timeout's value points at Login's item id.
            Assert.Equal((int)login["id"], (int)Field(Item(items, "Session timeout"), 10004)["values"].Single()["id"]);
            // Field 10003 carries the UML type: "Requirement" for the element, "ea_Diagram" for
            // the diagram.
            Assert.Equal(["Requirement", "ea_Diagram"], new[] { login, Item(items, "Requirements") }.Select(i => (string)Field(i, 10003)["value"]));
            // The output line names the item's tracker type and its new id.
            Assert.Contains($"Create: Login [Task, {login["id"]}] - Ok", addin.Output);
            // In EA's order (the diagram first), after the items the tracker had, in their order.
            Assert.Equal(["First task", "Second task", "Requirements", "Audit log", "Login", "Session timeout"],
                JObject.Parse(await addin.CodebeamerAsync("admin-token", HttpMethod.Get, "trackers/11/children"))["itemRefs"].Select(i => (string)i["name"]));

            // Nothing changed in EA: nothing is written.
            var output = addin.Output.Length;
            // The versions of a second export are compared with the first's; none moved.
            Assert.Empty(Changed(items, await ExportAsync(addin)));
            // Only the output written after the saved length is searched, so lines from the first
            // export do not count.
            Assert.DoesNotContain("Update:", addin.Output.Substring(output));

            // Object_ID 2 is Login in the sample database; a note change alone must be exported.
            addin.Database.Execute("UPDATE t_object SET Note = 'Name and password.' WHERE Object_ID = 2");
            // Only Login's version moves.
            Assert.Equal(["Login"], Changed(items, await ExportAsync(addin)));
        }

        [Fact]
        public async Task AnElementDeletedInEaIsMovedUnderTheTrackersObsoleteItemsOnExport()
        {
            await using var addin = await ConfiguredAsync(11, ExportMapping);
            // The tracker's item for obsolete ones is created before the first export.
            var obsolete = (int)JObject.Parse(await addin.CodebeamerAsync("admin-token", HttpMethod.Post, "trackers/11/items", "{\"name\":\"Obsolete Items\"}"))["id"];
            // The first export creates Audit log's item, whose id is kept to look it up later.
            var auditLog = (int)Item(await ExportAsync(addin), "Audit log")["id"];

            // Object_ID 4 is Audit log; the row is removed directly in the database.
            addin.Database.Execute("DELETE FROM t_object WHERE Object_ID = 4");
            await ExportAsync(addin);

            var item = JObject.Parse(await addin.CodebeamerAsync("admin-token", HttpMethod.Get, $"items/{auditLog}"));
            Assert.Equal("[OBSOLETE]Audit log", (string)item["name"]);
            // The renamed item is moved under the "Obsolete Items" item created above.
            Assert.Equal(obsolete, (int)item["parent"]["id"]);
        }

        [Fact]
        public async Task AttachingDiagramsAfterAnElementWasAddedToTheDiagramWritesOnlyTheDiagramsItemWithTheUsersImageType()
        {
            await using var addin = await ConfiguredAsync(11, ExportMapping);
            // The user's diagram images are JPEGs.
            addin.Services.GetRequiredService<ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting>>().Settings.DiagramImageFileExtension = "jpg";
            // The first export creates the diagram's item and its image attachment.
            var items = await ExportAsync(addin);
            var diagram = (int)Item(items, "Requirements")["id"];
            // Kept as raw JSON to compare with the attachments after the second run.
            var image = await addin.CodebeamerAsync("admin-token", HttpMethod.Get, $"items/{diagram}/attachments");

            // The diagram shows Audit log too, and an element changed.
            addin.Database.Execute("INSERT INTO t_diagramobjects (Diagram_ID, Object_ID, RectTop, RectLeft, RectRight, RectBottom, Sequence) VALUES (1, 4, -300, 100, 210, -370, 3);" +
                                   "UPDATE t_object SET Note = 'Name and password.' WHERE Object_ID = 2");
            // ExportAsync also serves the attach command, since it waits for a box containing
            // "Export to server".
            var attached = await ExportAsync(addin, "Attach diagrams to Codebeamer");

            // Login's note also changed, yet only the diagram's item gets a new version.
            Assert.Equal(["Requirements"], Changed(items, attached));
            Assert.NotEqual(image, await addin.CodebeamerAsync("admin-token", HttpMethod.Get, $"items/{diagram}/attachments"));
            // The description begins with an image reference named after the diagram's GUID with
            // the user's jpg extension.
            Assert.StartsWith($"\\\\[!{EaDatabase.RequirementsDiagram}.jpg#", (string)Item(attached, "Requirements")["description"]);
            Assert.NotEqual((string)Item(items, "Requirements")["description"], (string)Item(attached, "Requirements")["description"]);
        }

        [Fact]
        public async Task AnImportErrorEndsTheJobWithTheErrorBox()
        {
            // The mapping is unterminated XML, which makes the import fail.
            await using var addin = await ConfiguredAsync(10, "<map><elementRules>" + new string(' ', 300));

            await addin.ClickAsync("Import from Codebeamer");

            // The failure ends the job with an error box.
            Assert.StartsWith("ShowErrorAsync: The import failed.", await addin.MessageBoxAsync("failed"));
            // The same error is also written to the output tab.
            Assert.Contains("Import error: The import failed.", addin.Output);
        }

        [Fact]
        public async Task AnExportedElementOpensAtItsItem()
        {
            await using var addin = await ConfiguredAsync(11, ExportMapping);
            var login = Item(await ExportAsync(addin), "Login");

            // Exported items are found through the ids the export stored, without a cb_id tag
            // written by the test.
            Assert.Equal($"{addin.CodebeamerUrl}issue/{login["id"]}", await BrowserUrlAsync(addin, EaDatabase.Login));
        }

        [Fact]
        public async Task AnItemLockedByAnotherUserIsReportedAndTheOthersAreWritten()
        {
            await using var addin = await ConfiguredAsync(11, ExportMapping);
            var login = (int)Item(await ExportAsync(addin), "Login")["id"];
            // Another user's token locks Login for five minutes with a soft lock.
            await addin.CodebeamerAsync("bond-token", HttpMethod.Put, $"items/{login}/lock", "{\"duration\":\"0:05h\",\"hard\":false}");
            // "||" concatenates in the database's SQL, so every requirement's note gets "
            // Changed." appended.
            addin.Database.Execute("UPDATE t_object SET Note = Note || ' Changed.' WHERE Object_Type = 'Requirement'");

            var items = await ExportAsync(addin);

            // The last box reports the ignored changes.
            Assert.Contains("Changes to locked elements were ignored", addin.MessageBoxes.Last());
            // Login's description keeps the first export's text.
            Assert.Equal("A user logs in with name and password.", (string)Item(items, "Login")["description"]);
            // The unlocked item is still written.
            Assert.Equal("Every login is logged. Changed.", (string)Item(items, "Audit log")["description"]);
            Assert.Contains("cannot be updated", addin.Output);
        }

        [Fact]
        public async Task ValidatingAMappingNamesTheFieldTheTrackerLacksAndUpdatingItWritesTheEditedMapping()
        {
            // The rule is changed to expect an external type Requirement with a Priority property,
            // which the tracker lacks.
            await using var addin = await ConfiguredAsync(10, ImportMapping.Replace("value='TrackerItem' />", "value='Requirement' /><externalProperty name='Priority' value='High' />"));

            await addin.ClickAsync("Validate mapping for package");

            Assert.Contains("Priority", await addin.MessageBoxAsync("mapping problems"));

            // Dialogs returns EditedMapping from the update-mapping window instead of the mapping
            // it was shown.
            addin.EditedMapping = ImportMapping;
            await addin.ClickAsync("Update mapping for package...");

            var repository = addin.Database.Repository;
            // Polls until the package's configuration tag holds the saved mapping, or 5 s pass.
            for (var i = 0; i < 50 && TagNotes(PackageElement(repository), "configuration") != ImportMapping; i++)
                await Task.Delay(100);
            Assert.Equal(ImportMapping, TagNotes(PackageElement(repository), "configuration"));
        }

        [Fact]
        public async Task DeletedElementsLoseTheStereotypeOrTheirRowsFromTheirMenuItems()
        {
            await using var addin = await AddinStart.StartAsync();
            var repository = addin.Database.Repository;
            // Marked the way MarkDeleted writes it, both Stereotype and StereotypeEx.
            MarkDeleted(repository, EaDatabase.Login);
            await addin.SelectAsync(EaDatabase.RequirementsPackage);

            await addin.ClickAsync("Unassign \"deleted\" stereotype", "-Deleted elements");

            // Only Login carries "deleted", so one item is counted.
            Assert.Contains("unassigned from 1 items", await addin.MessageBoxAsync("unassigned"));
            Assert.DoesNotContain("deleted", repository.GetElementByGuid(EaDatabase.Login, false).StereotypeEx);

            // Login was unassigned above, so Audit log is now the only deleted element.
            MarkDeleted(repository, EaDatabase.AuditLog);
            await addin.ClickAsync("Delete elements from project", "-Deleted elements");

            Assert.Contains("1 items removed", await addin.MessageBoxAsync("removed"));
            Assert.Null(repository.GetElementByGuid(EaDatabase.AuditLog, false));
            // The unassigned element survives the removal.
            Assert.NotNull(repository.GetElementByGuid(EaDatabase.Login, false));

            // The package's diagrams are searched as well.
            var diagram = repository.GetObjByGuid(EaDatabase.RequirementsDiagram).Diagram;
            // Diagrams are marked through both stereotype properties as well.
            diagram.Stereotype = diagram.StereotypeEx = "deleted";
            repository.Update.Diagram(diagram);
            // Cleared because the previous "removed" box would otherwise satisfy the wait.
            addin.MessageBoxes.Clear();
            await addin.ClickAsync("Delete elements from project", "-Deleted elements");

            Assert.Contains("1 items removed", await addin.MessageBoxAsync("removed"));
            // The diagram is removed from the package too.
            Assert.Null(repository.GetObjByGuid(EaDatabase.RequirementsDiagram));
        }

        /// <summary>
        /// One element rule pairing EA's Requirement with the tracker's TrackerItem and mapping
        /// Name and MyUmlExt:Body to external field ids.
        /// </summary>
        private const string ImportMapping = @"<map><elementRules><elementRule>
          <matchingRule>
            <myumlProperty name='_objectType' value='Requirement' />
            <externalProperty name='_objectType' value='TrackerItem' />
          </matchingRule>
          <properties><property myuml='Name' external='3' /><property myuml='MyUmlExt:Body' external='80' /></properties>
        </elementRule></elementRules></map>";

        /// <summary>The import's element rule with a link rule (the trace into the field Traces) and a diagram rule.</summary>
        private static readonly string ExportMapping = ImportMapping.Replace("</elementRules></map>", @"</elementRules>
        <linkRules><linkRule><matchingRule>
          <myumlProperty name='_objectType' value='Dependency' /><externalProperty name='_linkField' value='10004' />
        </matchingRule></linkRule></linkRules>
        <diagramRules><diagramRule><matchingRule>
          <myumlProperty name='_objectType' value='ea_Diagram' /><externalProperty name='_objectType' value='TrackerItem' />
        </matchingRule><properties><property myuml='Name' external='3' /></properties></diagramRule></diagramRules></map>");

        /// <summary>Clicks Export, waits for its result and gives the tracker's items.</summary>
        private static async Task<JToken[]> ExportAsync(AddinStart addin, string item = "Export to Codebeamer")
        {
            // Cleared first so the wait returns this run's box, not an earlier one.
            addin.MessageBoxes.Clear();
            await addin.ClickAsync(item);
            await addin.MessageBoxAsync("Export to server");
            // Always reads tracker 11, so this helper serves the export mapping's tracker only.
            return await addin.CodebeamerItemsAsync(11);
        }

        /// <summary>
        /// Single throws if no item or more than one item has the name.
        /// </summary>
        private static JToken Item(JToken[] items, string name) => items.Single(i => (string)i["name"] == name);

        /// <summary>
        /// Throws unless the item has exactly one custom field with the id.
        /// </summary>
        private static JToken Field(JToken item, int fieldId) => item["customFields"].Single(f => (int)f["fieldId"] == fieldId);

        /// <summary>The names of the items whose version moved on since the first export.</summary>
        private static string[] Changed(JToken[] before, JToken[] after) =>
            after.Where(i => (int)i["version"] != (int)Item(before, (string)i["name"])["version"]).Select(i => (string)i["name"]).ToArray();

        /// <summary>
        /// The add-in with the Codebeamer stand-in as its server and the sample's Requirements package configured for the
        /// tracker (project 1) with the mapping, selected.
        /// </summary>
        private static async Task<AddinStart> ConfiguredAsync(int trackerId, string mapping)
        {
            // Not disposed here: the caller owns the add-in through await using.
            var addin = await AddinStart.StartAsync();
            // EA has opened the model: the add-in's output tab is there.
            await addin.CallAsync<object>("EA_OnPostInitialized");
            // Returns once the add-in has checked the server, or after 10 s.
            await addin.ConnectCodebeamerAsync();
            var repository = addin.Database.Repository;
            // Project, tracker and mapping are tagged values on the package's element, which each
            // job reads.
            EaTaggedValueHelper.AddOrUpdateTaggedValue(repository, PackageElement(repository), "projectId", "1");
            EaTaggedValueHelper.AddOrUpdateTaggedValue(repository, PackageElement(repository), "trackerId", trackerId.ToString());
            EaTaggedValueHelper.AddOrUpdateTaggedValue(repository, PackageElement(repository), "configuration", mapping);
            // Selecting the package makes it the one the menu clicks act on.
            await addin.SelectAsync(EaDatabase.RequirementsPackage);
            return addin;
        }

        /// <summary>
        /// The package's own element, which holds the tags.
        /// </summary>
        private static Element PackageElement(EaRepository repository) =>
            repository.GetElementFor(repository.GetPackageByGuid(EaDatabase.RequirementsPackage, false).Element, false);

        /// <summary>
        /// Each GUID in the collection is resolved to its element.
        /// </summary>
        private static IEnumerable<Element> Elements(EaRepository repository, GuidItems items) => items.Items.Select(i => repository.GetElementByGuid(i.Guid, true));

        /// <summary>
        /// Null when the element has no tag of that name.
        /// </summary>
        private static string TagValue(Element element, string name) => element.TaggedValues.FirstOrDefault(t => t.Name == name)?.Value;

        /// <summary>
        /// Null when the tag is missing; the mapping is kept in the tag's Notes, not its Value.
        /// </summary>
        private static string TagNotes(Element element, string name) => element.TaggedValues.FirstOrDefault(t => t.Name == name)?.Notes;

        /// <summary>What "Open in Codebeamer" opens for the element (the handler's logic behind its licence check).</summary>
        private static Task<string> BrowserUrlAsync(AddinStart addin, string elementGuid)
        {
            // Calls the connector's URL logic directly, past the menu handler's licence check.
            var repository = addin.Database.Repository;
            return addin.Services.GetRequiredService<CodebeamerConnector>().GetBrowserUrlFromElementAsync(
                repository.GetPackageByGuid(EaDatabase.RequirementsPackage, false), repository.GetElementByGuid(elementGuid, false));
        }

        /// <summary>
        /// Marks an element with the "deleted" stereotype.
        /// </summary>
        private static void MarkDeleted(EaRepository repository, string guid)
        {
            // As EA gives an element its stereotype: the Stereotype column with the list.
            var element = repository.GetElementByGuid(guid, false);
            // Both Stereotype and StereotypeEx are set, as EA gives an element its stereotype.
            element.Stereotype = element.StereotypeEx = "deleted";
            repository.Update.Element(element);
        }

        /// <summary>An EA model in a file: only its connection string is read.</summary>
        private sealed class FileModel(string file) : EaRepository("", "File model"), IExtendedRepository
        {
            /// <summary>
            /// Hides the base method; because the class itself declares IExtendedRepository, calls
            /// through that interface reach this method and get the file's path.
            /// </summary>
            public new string GetConnectionString() => file;
        }
    }
}

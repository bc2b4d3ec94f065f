/*
 * Drives a bare add-in through a real pipe. An EaHost plays EA and the add-in connects to that
 * host's pipe. Each EA call (connect, menu items, menu state, click, disconnect) is then checked
 * against a small menu tree and the events it should raise. The add-in must connect before
 * EA_Connect is sent, because the call reaches it over that connection.
 */
using System;
using System.Threading.Tasks;
using EnterpriseArchitect;
using MelteBex.Components.EAAddinFramework.Addin;
using MelteBex.Components.EAAddinFramework.Addin.Menu;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace AlraNex.Connect.Addin.Tests
{
    /// <summary>An add-in with nothing of its own.</summary>
    internal class TestAddin() : EAAddinBase(NullLoggerFactory.Instance);

    public class AddinFrameworkTests
    {
        [Fact]
        public async Task EaCallsOverThePipeReachTheMenuTreeAndRaiseTheEvents()
        {
            // A fresh pipe name for each run keeps this host apart from any other host's pipe.
            var pipeName = "EaAddinTest" + Guid.NewGuid().ToString("N");
            var repository = new EaRepository("Host=127.0.0.1", "Model");
            await using var ea = new EaHost(pipeName, repository);
            await ea.StartAsync();
            var addin = new TestAddin();
            string connectionString = null;
            var disconnected = false;
            var clicked = new TaskCompletionSource<string>();
            // The handler reads the connection string through the add-in's Repository, so the
            // check after EA_Connect also shows that the host's repository reached the add-in.
            addin.AddinReadyForUse += (sender, e) => connectionString = addin.Repository.GetConnectionString();
            addin.Disconnect += (sender, e) => disconnected = true;
            var menu = new EAMenuItem(addin, "Menu", MenuLocation.MainMenu);
            var item = new EAMenuItem(menu, "Item", MenuLocation.MainMenu) { ItemIndex = "002" };
            // The separator gets index "001" and Item gets "002", so the item list comes back as
            // "-" before "Item", although Item was made first.
            _ = new EAMenuItem(menu, "-", MenuLocation.MainMenu) { ItemIndex = "001" };
            item.GetMenuState += (sender, e) => e.State = MenuStates.Disabled | MenuStates.Checked;
            item.ClickAsync += (sender, e) => clicked.SetResult(e.Info.Location);

            await addin.ConnectAsync(pipeName);
            await ea.CallAddinAsync<object>("EA_Connect");
            Assert.Equal(repository.GetConnectionString(), connectionString);
            // At the top level of the main menu only the submenu is listed, with the leading "-"
            // that this menu tree gives to items that have children.
            Assert.Equal(["-Menu"], await ea.CallAddinAsync<string[]>("EA_GetMenuItems", "MainMenu", ""));
            Assert.Equal(["-", "Item"], await ea.CallAddinAsync<string[]>("EA_GetMenuItems", "MainMenu", "-Menu"));
            // The answer is (enabled, checked): Disabled | Checked from the handler gives [false,
            // true].
            Assert.Equal([false, true], await ea.CallAddinAsync<bool[]>("EA_GetMenuState", "TreeView", "-Menu", "Item"));
            Assert.False(item.IsEnabled);
            await ea.CallAddinAsync<object>("EA_MenuClick", "Diagram", "-Menu", "Item");
            // The click handler gets the location EA named in the call, "Diagram", not the
            // MainMenu the item was made for.
            Assert.Equal("Diagram", await clicked.Task);
            await ea.CallAddinAsync<object>("EA_Disconnect");
            Assert.True(disconnected);
        }
    }
}

/*
 * Plays the link service: a pipe server under the link pipe's name sends two links to the
 * LinkClient as soon as it connects, then waits for the client's answer. The test expects the
 * answer to be marked handled and the audit log element to be selected in the project browser.
 */
using System;
using System.Threading.Tasks;
using AlraNex.Connect.EALinkService.Client;
using AlraNex.Connect.EALinkService.Contract;
using H.Formatters;
using H.Pipes;
using Xunit;

namespace AlraNex.Connect.Addin.Tests
{
    public class LinkClientTests
    {
        [Fact]
        public async Task LinkFromTheLinkServiceSelectsTheObjectInEaAndIsAnsweredHandled()
        {
            using var database = new EaDatabase();
            var handled = new TaskCompletionSource<PipeLinkData>();
            await using var server = new PipeServer<PipeLinkData>(Constants.PIPENAME, new SystemTextJsonFormatter());
            server.ClientConnected += async (sender, e) =>
            {
                // This link names another model, so it must not be the one selected; only the next
                // link carries this repository's connection string.
                await e.Connection.WriteAsync(new PipeLinkData { ConnectionString = "Other model.eapx", ModelObjectGuid = EaDatabase.Login });
                await e.Connection.WriteAsync(new PipeLinkData { ConnectionString = database.Repository.GetConnectionString(), ModelObjectGuid = EaDatabase.AuditLog });
            };
            server.MessageReceived += (sender, e) => handled.TrySetResult(e.Message);
            await server.StartAsync();

            using var client = new LinkClient(database.Repository, 0);
            _ = client.StartAsync();

            // The 20-second delay bounds the wait. If the delay finishes first, the Same assertion
            // fails instead of the test hanging.
            Assert.Same(handled.Task, await Task.WhenAny(handled.Task, Task.Delay(TimeSpan.FromSeconds(20))));
            Assert.True(handled.Task.Result.Handled);
            Assert.Equal(EaDatabase.AuditLog, database.Repository.GetTreeSelectedObject().Element.Guid);
        }
    }
}

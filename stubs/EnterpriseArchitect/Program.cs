// Stand-in for Enterprise Architect (cannot be had here): EA as a user drives it. It opens the model, starts the add-in executable
// beside itself and connects it through EA's add-in pipe, raises EA's events, selects an object, shows the add-in's menu with each
// item's state, clicks an item, and prints EA's output tabs and what the job changed in the model's tables.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;

namespace EnterpriseArchitect
{
    public static class Program
    {
        private const string MainMenu = "MainMenu";

        /// <summary>
        /// EnterpriseArchitect.exe &lt;model: Npgsql connection string&gt; &lt;add-in executable&gt; [&lt;GUID to select&gt; [&lt;menu item to click&gt; [&lt;seconds to stay open&gt;]]]
        /// </summary>
        public static async Task<int> RunAsync(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: EnterpriseArchitect.exe <model connection string> <add-in executable> [<GUID to select> [<menu item to click> [<seconds to stay open>]]]");
                return 2;
            }

            var model = new NpgsqlConnectionStringBuilder(args[0]);
            var repository = new EaRepository(args[0], model.Database);
            var pipeName = "EA" + Guid.NewGuid().ToString("N");
            await using var ea = new EaHost(pipeName, repository);
            await ea.StartAsync();
            var before = Snapshot(args[0]);
            var onMono = Type.GetType("Mono.Runtime") != null;
            var addinArgs = $"\"{pipeName}\" {Process.GetCurrentProcess().Id}";
            using var addin = Process.Start(new ProcessStartInfo(onMono ? "mono" : args[1], onMono ? $"\"{args[1]}\" {addinArgs}" : addinArgs) { UseShellExecute = false });

            try
            {
                await ea.CallAddinAsync<object>("EA_Connect");
                await ea.CallAddinAsync<object>("EA_FileOpen");
                await ea.CallAddinAsync<object>("EA_OnPostInitialized");
                if (args.Length > 2)
                {
                    Console.WriteLine(repository.ShowInProjectView(args[2]) ? $"Selected {args[2]}" : $"No object {args[2]} in the model");
                    if (repository.GetObjByGuid(args[2])?.Diagram != null)
                        repository.OpenDiagram(args[2]);
                    await ea.CallAddinAsync<object>("EA_OnContextItemChanged");
                }

                // The add-in builds its menu once its settings are loaded.
                for (var i = 0; i < 100 && (await ea.CallAddinAsync<string[]>("EA_GetMenuItems", MainMenu, "")).Length == 0; i++)
                    await Task.Delay(100);
                var items = new List<(string Menu, string Item)>();
                await PrintMenuAsync(ea, "", 0, items);

                Task click = Task.CompletedTask;
                if (args.Length > 3)
                {
                    var (menu, item) = items.FirstOrDefault(i => Clean(i.Item) == Clean(args[3]));
                    Console.WriteLine(item == null ? $"No menu item '{args[3]}'" : $"Click '{args[3]}'");
                    if (item != null)
                        click = ea.CallAddinAsync<object>("EA_MenuClick", MainMenu, menu, item);
                }

                // The job runs on in the add-in: wait until the output has been quiet for 3 seconds (at most a minute).
                var lastCount = -1;
                for (var quiet = 0; quiet < 6 && lastCount < 1000 && !addin.HasExited; quiet = Count(repository) == lastCount ? quiet + 1 : 0, lastCount = Count(repository))
                    await Task.Delay(500);
                // EA stays open the given seconds more, e.g. for a link that EALinkService hands to the add-in.
                if (args.Length > 4)
                    await Task.Delay(int.Parse(args[4]) * 1000);
                var selected = repository.GetTreeSelectedObject();
                Console.WriteLine("Selected in the project browser: " + (selected?.Package?.Name ?? selected?.Element?.Name ?? selected?.Diagram?.Name ?? "nothing"));
                if (addin.HasExited)
                    Console.WriteLine($"The add-in ended (exit code {addin.ExitCode}).");
                else if (!click.IsCompleted)
                    Console.WriteLine("The click has not returned yet (a window of the add-in is open).");
                else if (click.IsFaulted)
                    Console.WriteLine("The click failed in the add-in: " + click.Exception.InnerException.Message);

                foreach (var tab in repository.Output)
                    Console.WriteLine($"Output tab '{tab.Key}':{Environment.NewLine}  " + string.Join(Environment.NewLine + "  ", tab.Value));
                var after = Snapshot(args[0]);
                Console.WriteLine("Model changes:");
                foreach (var row in before.Except(after))
                    Console.WriteLine("  - " + row);
                foreach (var row in after.Except(before))
                    Console.WriteLine("  + " + row);

                _ = ea.CallAddinAsync<object>("EA_Disconnect");
            }
            finally
            {
                // EA_Disconnect ends the add-in's process.
                if (!addin.WaitForExit(10000))
                    addin.Kill();
            }

            return 0;
        }

        public static int Main(string[] args) => RunAsync(args).GetAwaiter().GetResult();

        /// <summary>A menu item's name as the user reads it: no submenu mark, accelerator or ellipsis.</summary>
        private static string Clean(string name) => name.TrimStart('-').Replace("&", "").TrimEnd('.');

        private static int Count(EaRepository repository)
        {
            lock (repository.Output)
                return repository.Output.Values.Sum(lines => lines.Count);
        }

        /// <summary>Prints the entries of a menu, indented, with their state; a submenu's entries follow it.</summary>
        private static async Task PrintMenuAsync(EaHost ea, string menu, int depth, List<(string, string)> items)
        {
            foreach (var item in await ea.CallAddinAsync<string[]>("EA_GetMenuItems", MainMenu, menu))
            {
                if (item == "-")
                {
                    Console.WriteLine(new string(' ', 2 * depth) + "----");
                    continue;
                }

                var state = await ea.CallAddinAsync<bool[]>("EA_GetMenuState", MainMenu, menu, item);
                Console.WriteLine($"{new string(' ', 2 * depth)}{item.TrimStart('-')}  [{(state[0] ? "enabled" : "disabled")}{(state[1] ? ", checked" : "")}]");
                items.Add((menu, item));
                if (item.StartsWith("-"))
                    await PrintMenuAsync(ea, item, depth + 1, items);
            }
        }

        /// <summary>The rows of the model's tables as text.</summary>
        private static HashSet<string> Snapshot(string connectionString)
        {
            var rows = new HashSet<string>();
            using var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            foreach (var table in new[] { "t_package", "t_object", "t_objectproperties", "t_connector", "t_connectortag", "t_diagram", "t_xref" })
            {
                using var command = new NpgsqlCommand($"SELECT * FROM {table}", connection);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                    rows.Add(table + ": " + string.Join(" | ", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "" : reader.GetValue(i).ToString())));
            }

            return rows;
        }
    }
}

// Stand-in for the package AdysTech.CredentialManager (not served; it calls the Windows credential store, which Mono lacks):
// generic credentials are kept per target in a file under the user's local application data, written for the current user only.
// Only the members the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace AdysTech.CredentialManager
{
    public enum CredentialType
    {
        Generic = 1,
    }

    public enum Persistence
    {
        Session = 1,
        LocalMachine = 2,
        Enterprise = 3,
    }

    /// <summary>A stored credential.</summary>
    public interface ICredential
    {
        string TargetName { get; }

        string UserName { get; }
    }

    public static class CredentialManager
    {
        private sealed class StoredCredential : ICredential
        {
            public string TargetName { get; set; }

            public string UserName { get; set; }
        }

        private static readonly object Sync = new();

        private static string StorePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "AdysTech.CredentialManager", "credentials");

        /// <summary>
        /// The persistence argument is ignored in this stub, and every credential stays in the file
        /// until it is removed, unlike the library, which passes the persistence to the Windows
        /// credential store and so decides how long the credential lasts.
        /// </summary>
        public static bool SaveCredentials(string target, NetworkCredential credential, CredentialType type, bool allowBlankPassword, Persistence persistence)
        {
            if (!allowBlankPassword && string.IsNullOrEmpty(credential.Password))
            {
                throw new ArgumentNullException(nameof(credential), "Password cannot be empty.");
            }

            lock (Sync)
            {
                var all = Load();
                all[Key(target, type)] = (credential.UserName, credential.Password);
                Store(all);
            }

            return true;
        }

        public static NetworkCredential GetCredentials(string target, CredentialType type)
        {
            lock (Sync)
            {
                return Load().TryGetValue(Key(target, type), out var entry) ? new NetworkCredential(entry.User, entry.Password) : null;
            }
        }

        public static ICredential GetICredential(string target, CredentialType type)
        {
            var credential = GetCredentials(target, type);
            return credential == null ? null : new StoredCredential { TargetName = target, UserName = credential.UserName };
        }

        public static bool RemoveCredentials(string target, CredentialType type)
        {
            lock (Sync)
            {
                var all = Load();
                if (!all.Remove(Key(target, type)))
                {
                    return false;
                }

                Store(all);
                return true;
            }
        }

        private static string Key(string target, CredentialType type) => $"{(int)type}:{target}";

        // One line per credential: key, user and password, each base64 so that any character survives.
        private static Dictionary<string, (string User, string Password)> Load()
        {
            if (!File.Exists(StorePath))
            {
                return new Dictionary<string, (string, string)>();
            }

            return File.ReadAllLines(StorePath)
                .Select(line => line.Split('\t').Select(part => Encoding.UTF8.GetString(Convert.FromBase64String(part))).ToArray())
                .ToDictionary(parts => parts[0], parts => (parts[1], parts[2]));
        }

        private static void Store(Dictionary<string, (string User, string Password)> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
            var lines = all.Select(entry => string.Join("\t",
                new[] { entry.Key, entry.Value.User, entry.Value.Password }.Select(part => Convert.ToBase64String(Encoding.UTF8.GetBytes(part ?? string.Empty)))));
            File.WriteAllLines(StorePath, lines);
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Readable by the current user only, as the Windows store keeps a user's credentials to that user.
                System.Diagnostics.Process.Start("chmod", $"600 \"{StorePath}\"")?.WaitForExit();
            }
        }
    }
}

/*
 * Reads an XML resource embedded in this assembly into a string and caches it, with separate
 * synchronous and asynchronous lazy caches. Each cache loads the resource on its first use, so
 * using both getters reads it twice.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public static class ResourceUtility
    {
        /// <summary>
        /// Lazy's default thread-safe mode runs the loader once even with concurrent first callers,
        /// and also caches a thrown exception.
        /// </summary>
        private static readonly Lazy<string> LazyMdgTextReader = new Lazy<string>(() => LoadMdgText());
        private static readonly AsyncLazy<string> LazyMdgTextAsyncReader = new AsyncLazy<string>(() => LoadMdgTextAsync());

        public static string GetMdgText()
        {
            return LazyMdgTextReader.Value;
        }

        public static async Task<string> GetMdgTextAsync()
        {
            return await LazyMdgTextAsyncReader;
        }

        private static string LoadMdgText()
        {
            using var reader = new StreamReader(GetMdgStream());
            return reader.ReadToEnd();
        }

        private static async Task<string> LoadMdgTextAsync()
        {
            using var reader = new StreamReader(GetMdgStream());
            // ConfigureAwait(false) resumes without the caller's synchronization context.
            return await reader.ReadToEndAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// The resource name is the assembly name followed by AlranexMDG.xml; if it is missing
        /// the stream is null and the StreamReader constructor throws.
        /// </summary>
        private static Stream GetMdgStream()
        {
            var assembly = typeof(ResourceUtility).Assembly;
            return assembly.GetManifestResourceStream($"{assembly.GetName().Name}.AlranexMDG.xml");
        }
    }
}

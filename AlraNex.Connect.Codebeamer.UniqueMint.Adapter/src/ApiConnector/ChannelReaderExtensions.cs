using System.Runtime.CompilerServices;
using System.Threading.Channels;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

/// <summary>
/// ChannelReader.ReadAllAsync, which the net48 build of System.Threading.Channels (and the package Polyfill) lack.
/// </summary>
internal static class ChannelReaderExtensions
{
    public static async IAsyncEnumerable<T> ReadAllAsync<T>(this ChannelReader<T> reader, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        while (await reader.WaitToReadAsync(cancellationToken).ConfigureAwait(false))
        {
            while (reader.TryRead(out var item))
                yield return item;
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// Name-based GUIDs: the same parts always give the same GUID ("{XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}", upper case), so
/// generated elements keep their identity across runs.
/// </summary>
public static class GuidGenerator
{
    // The namespace all generated GUIDs are derived in (RFC 4122 name-based, version 5).
    private static readonly byte[] NamespaceBytes = new Guid("9E1F3A52-4C7B-4D2E-8F60-0B5A7C3D1E94").ToByteArray();

    /// <summary>The GUID of a tagged value: its definition's prefix and the owning object.</summary>
    public static string GetTaggedValueGuid(string prefix, string objectId) => GetGuid("TaggedValue", prefix, objectId);

    public static string GetGuid(params string[] parts)
    {
        // Each part is length-prefixed, so ("ab", "c") and ("a", "bc") differ.
        var name = new StringBuilder();
        foreach (var part in parts ?? Array.Empty<string>())
        {
            var text = part ?? string.Empty;
            name.Append(text.Length).Append(':').Append(text).Append('|');
        }

        byte[] hash;
        using (var sha1 = SHA1.Create())
        {
            var nameBytes = Encoding.UTF8.GetBytes(name.ToString());
            var input = new byte[NamespaceBytes.Length + nameBytes.Length];
            Buffer.BlockCopy(NamespaceBytes, 0, input, 0, NamespaceBytes.Length);
            Buffer.BlockCopy(nameBytes, 0, input, NamespaceBytes.Length, nameBytes.Length);
            hash = sha1.ComputeHash(input);
        }

        var bytes = new byte[16];
        Array.Copy(hash, bytes, 16);
        bytes[7] = (byte)((bytes[7] & 0x0F) | 0x50);
        bytes[8] = (byte)((bytes[8] & 0x3F) | 0x80);
        return new Guid(bytes).ToString("B").ToUpperInvariant();
    }
}

/*
 * Finds a diagram's image file under a root folder and fingerprints its content. The constructor
 * builds the name as guid, '.', extension, joins it to the root and hashes the file at once. Hash
 * therefore reflects the file as it was at construction.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace AlraNex.Connect.Common.ApiConnector.Diagrams;
public class DiagramImage
{
    private readonly string _rootPath = string.Empty;
    private string _imageGuid = string.Empty;
    private string _fileName = string.Empty;
    private string _hash = string.Empty;
    private readonly FileInfo? _file;

    public DiagramImage(string rootPath, string extension, string diagramGuid)
    {
        _rootPath = rootPath ?? string.Empty;
        DiagramGuid = diagramGuid;
        FileName = diagramGuid + '.' + extension;
        var fullFileName = Path.Join(rootPath, FileName);
        _file = new FileInfo(fullFileName);
        Hash = ComputeFileHash();
    }

    public string DiagramGuid { get => _imageGuid; set => _imageGuid = value; }
    public string FileName { get => _fileName; set => _fileName = value; }
    public string Hash { get => _hash; set => _hash = value; }
    public bool FileExists => _file?.Exists ?? false;
    public string FilePath => _file?.FullName ?? FileName;

    private string ComputeFileHash()
    {
        // A missing file gives an empty hash rather than an exception.
        if (!_file!.Exists)
        {
            return string.Empty;
        }
        using FileStream fs = _file.OpenRead();
        var hash = SHA512.HashData(fs);
        // SHA-512 gives 64 bytes, so the key is 128 uppercase hex characters once the dashes are
        // removed.
        var key = BitConverter.ToString(hash).Replace("-", "");
        return key;
    }
}

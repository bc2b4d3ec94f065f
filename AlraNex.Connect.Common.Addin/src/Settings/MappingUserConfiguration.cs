/*
 * Remembers the last import and export mapping file paths, empty by default.
 */
namespace AlraNex.Connect.Common.Addin.Settings;

public class MappingUserConfiguration
{
    public string LastImportMappingFilePath { get; set; } = string.Empty;

    public string LastExportMappingFilePath { get; set; } = string.Empty;
}

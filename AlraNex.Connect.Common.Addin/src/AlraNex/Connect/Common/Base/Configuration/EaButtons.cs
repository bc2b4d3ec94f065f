/*
 * Gives each add-in menu button a fixed three-digit string code. MenuItemStateEvaluator decides
 * whether a menu item is enabled by switching on its ItemIndex, and it compares against string
 * literals in this same format, such as "001" or "031".
 */
namespace AlraNex.Connect.Common.Base.Configuration {
  internal static class EaButtons {
    /// <summary>
    /// The codes are zero-padded strings, not numbers, so they match only as exact text. Spacer's
    /// "901" is declared last, but each code is still unique.
    /// </summary>
    public const string AddPicking = "001";
    public const string CreateConfigurationFile = "002";
    public const string Export = "003";
    public const string HelpAbout = "020";
    public const string SettingsProject = "021";
    public const string SettingsMapping = "022";
    public const string SendEaNameToUf = "023";
    public const string SendUfNameToEa = "024";
    public const string Import = "030";
    public const string Settings = "031";
    public const string ExportDiagram = "032";
    public const string ImportDiagram = "033";
    public const string AnalyzeExport = "034";
    public const string Swagger = "040";
    public const string Validate = "041";
    public const string CheckSelection = "042";
    public const string BulkSetSubtitleToVersion = "043";
    public const string MenuLink = "099";
    public const string SettingsSource = "896";
    public const string SettingsTarget = "897";
    public const string SettingsMapping2 = "898";
    public const string DetailedLog = "899";
    public const string AlraNexPluginDocs = "900";
    public const string SettingsConfig = "998";
    public const string Donate = "999";
    public const string Spacer = "901";
  }
}

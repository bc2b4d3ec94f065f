/*
 * Works out every folder and file path the add-in uses and prepares them, all in the constructor:
 * per-user folders under roaming application data, a shared folder under common application data,
 * and mapping and license folders next to the running process. The constructor's order matters.
 * Each path is combined from earlier ones. Mapping templates are copied from the process folder
 * into the shared folder before the mapping file paths are set. License files are copied before
 * the license settings object is pointed at the user license folder. Later calls read templates
 * from two Export/Import folder pairs and check whether the current EA connection string names an
 * accepted model file.
 */
#region Imports

using AlraNex.Connect.Common.Addin.ErrorHandling;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Controls;
using MelteBex.Components.Licensing.RLM;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Adapter.ReadEaDB.Configuration;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

#endregion Imports

namespace AlraNex.Connect.Common.Addin.Services
{
    /// <summary>
    /// Helper service, which provides various pathes
    /// </summary>
    public class PathProviderService : IPathProviderService
    {
        /// <summary>
        /// Collaborators used after construction: the name service and message box service for the
        /// model-type notice, and the app helper service for the current EA connection string.
        /// </summary>
        private readonly INameAndLinkService _nameAndLinkService;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IEaOutputService _eaOutput;
        private readonly IAppHelperService _appHelperService;

        /// <summary>
        /// Fixed folder names that the constructor combines into the full paths.
        /// </summary>
        private const string FileName_Log = "Logs";
        private const string FileName_Licenses = "Licenses";
        private const string FileName_MelteBex = "MelteBex";
        private const string FileName_Mapping = "mapping";
        private const string FileName_Export = "Export";
        private const string FileName_Import = "Import";
        private const string FileName_DiagramImages = "DiagramImages";
        private const string qea_ext = ".qea";
        private const string qeax_ext = ".qeax";
        private const string eap_ext = ".eap";
        private const string eapx_ext = ".eapx";

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The four template folders that LoadMappingTemplate and GetTemplateList read. They are
        /// set in the constructor and recomputed by UpdateExportAndImportFolders from the two
        /// mapping base folders.
        /// </summary>
        private string _appDataMappingExportFolder;
        private string _appDataMappingImportFolder;
        private string _executingAssemblyMappingExportFolder;
        private string _executingAssemblyMappingImportFolder;
        /// <summary>
        /// Shared per-application folder under common application data, used as the root of
        /// MappingBaseAdditionalFolder. It has the same value as the parent of
        /// ProgramDataMappingPath.
        /// </summary>
        private readonly string _pathEveryoneAlraNex = "";
        private readonly IFileNameProvider _fileNameProvider;
        private string _importMappingFile;
        private string _exportMappingFile;
        private string _logFilePathRLM;
        private string _executingAssemblyLocationDir;
        private string _applicationDataFolder;
        private string _applicationFolder;
        private string _programDataMappingPath;
        private string _licensesFolder;
        private string _diagramImagesFolder;
        private string _mappingBaseFolder;
        private string _mappingBaseAdditionalFolder;
        private string _userSettingsFile;

        /// <param name="nameAndLinkService">Provides the strings for displaying in the ExternalScript-dialog.</param>
        public PathProviderService(IFileNameProvider fileNameProvider, INameAndLinkService nameAndLinkService,
            IMessageBoxService messageBoxService, IEaOutputService eaOutput, IAppHelperService appHelperService,
            LicenseControllerSettings licenseControllerSettings, string applicationFolderId)
        {
            Logger.Info($"PathProviderService({applicationFolderId}) - entering... ");
            _fileNameProvider = fileNameProvider;
            _nameAndLinkService = nameAndLinkService;
            _messageBoxService = messageBoxService;
            _eaOutput = eaOutput;
            _appHelperService = appHelperService;

            // Every per-application folder is named from the id. For an id of "EA" this gives
            // "AlraNex.Connect.EA", which is used under both roaming and common application data.
            ApplicationFolder = $"AlraNex.Connect.{applicationFolderId}";

            //%USERPROFILE%\AppData\Roaming\MelteBex
            ApplicationDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FileName_MelteBex, ApplicationFolder);
            // %PROGRAMDATA% \ MelteBex\AlraNex.Connect.EA\mapping
            ProgramDataMappingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FileName_MelteBex, ApplicationFolder, FileName_Mapping);
            // Only the roaming folder and its DiagramImages subfolder are created here; the Logs
            // and Licenses folders are not. EnsureFolderExist logs a creation failure instead of
            // throwing, so construction goes on.
            EnsureFolderExist(ApplicationDataFolder);
            // %USERPROFILE%\AppData\Roaming\MelteBex\AlraNex.Connect.EA\DiagramImages
            DiagramImagesFolder = Path.Combine(ApplicationDataFolder, FileName_DiagramImages);
            EnsureFolderExist(DiagramImagesFolder);
            // The RLM log and user settings file names come from the file name provider. Only
            // their paths are set here; no file is created.
            LogFilePathRLM = Path.Combine(ApplicationDataFolder, FileName_Log, fileNameProvider.RlmDiagnosticLog);
            UserSettingsFile = Path.Combine(ApplicationDataFolder, fileNameProvider.UserSettings);

            LicensesFolder = Path.Combine(ApplicationDataFolder, FileName_Licenses);
            _pathEveryoneAlraNex = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FileName_MelteBex, ApplicationFolder);

            Logger.Info($"InitPaths('{fileNameProvider.ImportMapping}', '{fileNameProvider.ImportMapping}') - Environment.ProcessPath : '{Environment.ProcessPath})'");
            // The folder of the running process executable, not of this assembly, is the base for
            // the installed mapping and license files.
            ExecutingAssemblyLocationDir = Path.GetDirectoryName(Environment.ProcessPath);
            // There are two mapping roots. MappingBaseFolder holds the installed templates and
            // MappingBaseAdditionalFolder holds the shared copies. Each root has Export and Import
            // subfolders, which gives the four template folders below.
            MappingBaseFolder = Path.Combine(ExecutingAssemblyLocationDir, FileName_Mapping);
            MappingBaseAdditionalFolder = Path.Combine(_pathEveryoneAlraNex, FileName_Mapping);
            _executingAssemblyMappingExportFolder = Path.Combine(MappingBaseFolder, FileName_Export);
            _executingAssemblyMappingImportFolder = Path.Combine(MappingBaseFolder, FileName_Import);
            _appDataMappingExportFolder = Path.Combine(MappingBaseAdditionalFolder, FileName_Export);
            _appDataMappingImportFolder = Path.Combine(MappingBaseAdditionalFolder, FileName_Import);

            // copy new mapping files before loading them
            CopyMappingTemplateFiles();
            // These paths are set after the copy above, so any mapping files the installed folder
            // held are already in the shared folder. The path is assigned even when the file does
            // not exist.
            ImportMappingFile = Path.Combine(MappingBaseAdditionalFolder, fileNameProvider.ImportMapping);
            ExportMappingFile = Path.Combine(MappingBaseAdditionalFolder, fileNameProvider.ExportMapping);

            // Check for license
            var licenseFolder = Path.Combine(ExecutingAssemblyLocationDir, FileName_Licenses);
            // Each license file is copied from the installed Licenses folder into the user
            // Licenses folder only when no file of that name is there yet, so an existing user
            // copy is kept. A missing source is only logged.
            CopyFile("demo.lic", licenseFolder, LicensesFolder);
            CopyFile("roaming.lic", licenseFolder, LicensesFolder);
            // The settings object is changed in place, so after construction the caller's instance
            // points at the user license folder and the RLM log.
            licenseControllerSettings.LicensePath = LicensesFolder;
            licenseControllerSettings.LogFilePathRLM = LogFilePathRLM;

            Logger.Info($"PathProviderService({applicationFolderId}) - exit.");
        }

        public IFileNameProvider NameProvider
        {
            get { return _fileNameProvider; }
        }

        /// <summary>
        /// All path properties have private setters and are assigned only by the constructor.
        /// </summary>
        public string ImportMappingFile { get { return _importMappingFile; } private set => _importMappingFile = value; }

        public string ExportMappingFile { get { return _exportMappingFile; } private set => _exportMappingFile = value; }

        public string LogFilePathRLM { get { return _logFilePathRLM; } private set => _logFilePathRLM = value; }

        public string ExecutingAssemblyLocationDir { get { return _executingAssemblyLocationDir; } private set => _executingAssemblyLocationDir = value; }

        public string ApplicationDataFolder { get { return _applicationDataFolder; } private set => _applicationDataFolder = value; }

        public string ApplicationFolder { get { return _applicationFolder; } private set => _applicationFolder = value; }

        public string ProgramDataMappingPath { get { return _programDataMappingPath; } private set => _programDataMappingPath = value; }

        public string LicensesFolder { get { return _licensesFolder; } private set => _licensesFolder = value; }

        public string DiagramImagesFolder { get { return _diagramImagesFolder; } private set => _diagramImagesFolder = value; }

        public string MappingBaseFolder { get { return _mappingBaseFolder; } private set => _mappingBaseFolder = value; }

        public string MappingBaseAdditionalFolder { get { return _mappingBaseAdditionalFolder; } private set => _mappingBaseAdditionalFolder = value; }

        public string UserSettingsFile { get { return _userSettingsFile; } private set => _userSettingsFile = value; }

        /// <summary>
        /// Creates the folder when it is absent. Any exception is logged and swallowed, so callers
        /// cannot tell whether the folder exists afterwards.
        /// </summary>
        private static void EnsureFolderExist(string folderPath)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error creating: " + folderPath);
            }
        }

        private static string ProvideMappingFile(string fileName, string sourcePath, string targetPath)
        {
            // Returns the target path when the target already exists or after copying the source
            // there. If the source is missing, nothing is copied but the target path is still
            // returned. The source path is returned only when an exception occurs.
            Logger.Info($"ProvideMappingFile('{fileName}', '{sourcePath}', '{targetPath}')");
            var sourceFile = Path.Combine(sourcePath, fileName);
            var targetFile = Path.Combine(targetPath, fileName);
            try
            {
                if (!File.Exists(targetFile))
                {
                    EnsureFolderExist(targetPath);
                    if (File.Exists(sourceFile))
                        File.Copy(sourceFile, targetFile);
                    else
                        Logger.Warn($"ProvideMappingFile('{fileName}', '{sourcePath}', '{targetPath}') - file '{sourceFile}' not found.");
                }
                return targetFile;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"ProvideMappingFile('{fileName}', '{sourcePath}', '{targetPath}') - Unable to copy mappings to ProgramData folder");
                return sourceFile;
            }
        }

        /// <summary>
        /// Copy a file to the target folder (name will remain the same)
        /// </summary>
        /// <returns>true when file is copied, false if it already exists</returns>
        public bool CopyFile(string fileName, string sourceFolder, string targetFolder, bool overwrite = false)
        {
            // Returns true only when a copy took place. False covers three cases: an existing
            // target with overwrite false, a missing source, or an exception. So false alone does
            // not tell which one happened.
            Logger.Info($"CopyFile('{fileName}', '{sourceFolder}', '{targetFolder}', {overwrite})");
            var sourceFile = Path.Combine(sourceFolder, fileName);
            var targetFile = Path.Combine(targetFolder, fileName);
            try
            {
                if (File.Exists(sourceFile))
                {
                    // With overwrite true, File.Copy replaces an existing target. With overwrite
                    // false, this branch is reached only when the target is absent.
                    if (overwrite || !File.Exists(targetFile))
                    {
                        EnsureFolderExist(targetFolder);
                        File.Copy(sourceFile, targetFile, overwrite);
                        return true;
                    }
                }
                else
                {
                    Logger.Warn($"CopyFile('{fileName}', '{sourceFolder}', '{targetFolder}', {overwrite}) - source file '{sourceFile}' not found.");
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"CopyFile('{fileName}', '{sourceFolder}', '{targetFolder}', {overwrite}) - Unable to copy mappings to ProgramData folder");
                return false;
            }
        }

        public async Task<bool> ConnectionStringIsValidAsync(bool showWarnings = false, bool requireOpenConnection = true)
        {
            // Returns false when an open connection is required and no connection string is set.
            // With requireOpenConnection false, an empty string fails File.Exists and falls
            // through to true.
            if (requireOpenConnection && string.IsNullOrEmpty(_appHelperService.EaConnectionString))
            {
                return false;    // no EA connection string, so don't check for license
            }
            // Only a string that is an existing file path is resolved. Any other non-empty string,
            // such as a server connection, passes unchecked.
            if (File.Exists(_appHelperService.EaConnectionString))
            {
                ConnectionInfo connInfo = EaDbConnectionProvider.ResolveConnectionString(_appHelperService.EaConnectionString, true);
                // Every file model except .eapx and .eap is rejected, so .qea and .qeax show the
                // same info message.
                if (connInfo.IsFile && connInfo.EaFileType is not (EaFileType.Eapx or EaFileType.Eap))
                {
                    await ShowModelIsQeaInfoAsync();
                    return false;
                }
            }
            return true;
        }

        private async Task ShowModelIsQeaInfoAsync()
        {
            // The log receives the raw resource format string, while the shown message has the
            // connector id substituted as its argument. The ErrorMessage object only groups the
            // four strings passed to the message box service.
            Logger.Info(Resources.InfoMsg_ModelIsQea);
            var errorMessage = new ErrorMessage
            {
                Title = Resources.InfoMsgTitle_ModelIsQea,
                Message = string.Format(Resources.InfoMsg_ModelIsQea, _nameAndLinkService.ConnectorId),
                Link = string.Format(Resources.HelpPage_ModelIsQea, _nameAndLinkService.ConnectorId),
                LinkText = string.Format(Resources.HelpPage_MainPage_Text, _nameAndLinkService.ConnectorId)
            };
            await _messageBoxService.ShowInfoAsync(errorMessage.Message, errorMessage.Title, errorMessage.Link, errorMessage.LinkText);
        }

        #region Mapping Templates

        private void UpdateExportAndImportFolders()
        {
            // Recomputes the four template folders from the current mapping roots, with the same
            // combinations the constructor uses.
            _executingAssemblyMappingExportFolder = Path.Combine(MappingBaseFolder, FileName_Export);
            _executingAssemblyMappingImportFolder = Path.Combine(MappingBaseFolder, FileName_Import);
            _appDataMappingExportFolder = Path.Combine(MappingBaseAdditionalFolder, FileName_Export);
            _appDataMappingImportFolder = Path.Combine(MappingBaseAdditionalFolder, FileName_Import);
        }

        public string LoadMappingTemplate(string templateName, bool import)
        {
            // Looks for templateName.xml first in the installed Import or Export folder, then in
            // the shared one, so an installed template wins over a shared copy of the same name.
            // For example, "Default" with import true first tries the installed
            // Import\Default.xml. When neither file exists, an empty string is returned, the same
            // result as an empty template file.
            var templateFilePath = string.Empty;
            var exeFilePath = import ? Path.Combine(_executingAssemblyMappingImportFolder, templateName + ".xml")
                : Path.Combine(_executingAssemblyMappingExportFolder, templateName + ".xml");
            var appDataFilePath = import ? Path.Combine(_appDataMappingImportFolder, templateName + ".xml")
                : Path.Combine(_appDataMappingExportFolder, templateName + ".xml");
            if (File.Exists(exeFilePath))
            {
                templateFilePath = exeFilePath;
            }
            else if (File.Exists(appDataFilePath))
            {
                templateFilePath = appDataFilePath;
            }
            else
            {
                Logger.Error("Error loading template " + templateName + ".xml. File not found");
            }
            if (string.IsNullOrEmpty(templateFilePath))
            {
                return "";
            }
            return File.ReadAllText(templateFilePath);
        }

        public List<string> GetTemplateListForExportAsync()
        {
            // Both template lists come only from the shared folders, which
            // CopyMappingTemplateFiles fills from the installed ones.
            return GetTemplateList(_appDataMappingExportFolder);
        }

        public List<string> GetTemplateListForImportAsync()
        {
            return GetTemplateList(_appDataMappingImportFolder);
        }

        private List<string> GetTemplateList(string appDataMappingFolder)
        {
            // Subfolders are searched too and only the bare file names are kept, so files of the
            // same name in different subfolders give duplicate entries. Directory.EnumerateFiles
            // throws if the folder does not exist.
            var templateList = Directory.EnumerateFiles(appDataMappingFolder, "*.xml",
                        SearchOption.AllDirectories).Select(Path.GetFileNameWithoutExtension).ToList();
            // order list
            templateList.Sort();
            // List.Sort uses the default string comparer, so the order is culture-sensitive.
            return templateList;
        }

        /// <summary>
        /// Copy new mapping files from installation folder (MappingBaseFolder) to program data folder (MappingBaseAdditionalFolder) if file does not already exist in this folder
        /// </summary>
        public void CopyMappingTemplateFiles()
        {
            // Also runs in the constructor before the mapping file paths are set. An existing
            // shared file is never overwritten, so a changed shared copy is kept. An exception
            // stops the copy at that file and is logged, not thrown.
            Logger.Info("CopyMappingTemplateFiles() - entering...");
            try
            {
                Logger.Info($"CopyMappingTemplateFiles() - copy new mapping files from '{MappingBaseFolder}' to '{MappingBaseAdditionalFolder}'");
                if (Directory.Exists(MappingBaseFolder))
                {
                    if (!Directory.Exists(MappingBaseAdditionalFolder))
                    {
                        Directory.CreateDirectory(MappingBaseAdditionalFolder);
                    }
                     foreach (string filepath in Directory.EnumerateFiles(MappingBaseFolder, "*.xml", SearchOption.AllDirectories))
                    {
                        // Mirrors the subfolder layout by swapping the root prefix, so
                        // MappingBaseFolder\Export\a.xml becomes
                        // MappingBaseAdditionalFolder\Export\a.xml. String.Replace is
                        // case-sensitive and replaces every occurrence of the root text in the
                        // path.
                        string destinationPath = filepath.Replace(MappingBaseFolder, MappingBaseAdditionalFolder);
                        string path = Path.GetDirectoryName(destinationPath);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        if (!File.Exists(destinationPath))
                        {
                            File.Copy(filepath, destinationPath);
                            Logger.Info($"CopyMappingTemplateFiles() - mapping file '{Path.GetFileName(destinationPath)}' copied to '{Path.GetDirectoryName(destinationPath)}'.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "CopyMappingTemplateFiles() - Error copying mapping files");
                return;
            }
            finally
            {
                Logger.Info("CopyMappingTemplateFiles() - exit.");
            }
        }
        #endregion Mapping Templates
    }
}

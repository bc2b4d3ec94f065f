/*
 * Packs the add-in's logs, log archive and Licenses folders from the application data folder into
 * a zip that the user saves. A Temp staging folder is deleted and rebuilt, and the top-level files
 * of each existing source folder are copied into matching staging subfolders. A save dialog owned
 * by the EA main window then asks for the target path, any existing file there is replaced, and
 * the staging folder is zipped. Success and failure are both reported through the passed message
 * box service, and any exception is logged.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Controls;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;

namespace AlraNex.Connect.Common.Addin;

/// <summary>
/// Exports all files from the Licenses and logs folder as zip
/// </summary>
public class LogFileExporter : ILogFileExporter
{
    private readonly IExtendedRepository r_eaRepository;
    private readonly ISettingsService r_settingsService;
    private readonly IPathProviderService r_pathProviderService;
    private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

    public LogFileExporter(ISettingsService settingsService, IAppHelperService appHelperService,
        IPathProviderService pathProviderService)
    {
        r_pathProviderService = pathProviderService;

        r_eaRepository = appHelperService.EaRepository;
        r_settingsService = settingsService;
    }

    public async Task ExportLogFilesAsync(IMessageBoxService messageBoxService)
    {
        var tempFolderPath = Path.Combine(r_pathProviderService.ApplicationDataFolder, "Temp");

        var tempLogs = Path.Combine(tempFolderPath, "logs");
        var tempLicenses = Path.Combine(tempFolderPath, "Licenses");
        var tempArchive = Path.Combine(tempFolderPath, "logs\\archive");

        var logs = Path.Combine(r_pathProviderService.ApplicationDataFolder, "logs");
        var licenses = Path.Combine(r_pathProviderService.ApplicationDataFolder, "Licenses");
        var archive = Path.Combine(r_pathProviderService.ApplicationDataFolder, "logs\\archive");

        try
        {
            // Clearing the staging folder first keeps files from an earlier export out of the new
            // zip.
            DeleteDirectoryIfExists(tempFolderPath);
            CreateDirectoriesIfNotExists(tempFolderPath, tempLogs, tempLicenses, tempArchive);

            // Only top-level files are copied, so the archive subfolder is copied in its own step;
            // a missing source folder is skipped.
            CopyFilesFromDirectory(logs, tempLogs);
            CopyFilesFromDirectory(licenses, tempLicenses);
            CopyFilesFromDirectory(archive, tempArchive);

            var folderDlg = CreateSaveFileDialog();


            var eaWindow = r_eaRepository.GetEAhWnd();
            // The EA window handle is wrapped so it can be passed as the dialog's owner window.
            var eaWindowWrapper = new WindowWrapper(new IntPtr(eaWindow.Value));

            var result = folderDlg.ShowDialog(eaWindowWrapper);
            // Cancelling or leaving the name empty ends without a message, and the staging folder
            // stays on disk.
            if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(folderDlg.FileName))
            {
                // ZipFile.CreateFromDirectory throws if the target file already exists, so an
                // existing file is deleted first.
                if (File.Exists(folderDlg.FileName))
                {
                    File.Delete(folderDlg.FileName);
                }

                ZipFile.CreateFromDirectory(tempFolderPath, folderDlg.FileName);

                LOGGER.Debug("Log Files successfully exported.");
                await messageBoxService.ShowInfoAsync("Log Files successfully exported.",
                    "EaAddin Info", "", "");
            }
        }
        catch (Exception ex)
        {
            var exceptionMessage = "Error exporting the log files." + Environment.NewLine + ex.Message;
            LOGGER.Error(ex, exceptionMessage);
            await messageBoxService.ShowErrorAsync(exceptionMessage, "EaAddin Error", "", "", null);
        }
    }

    private FileDialog CreateSaveFileDialog()
    {
        var folderDlg = new SaveFileDialog
        {
            FileName = string.Format(Resources.AddinName, r_settingsService.ConnectorId) + ".zip",
            Filter = "zip files (*.zip)|*.zip"
        };
        return folderDlg;
    }

    private void CopyFilesFromDirectory(string folder, string destDir)
    {
        if (Directory.Exists(folder))
        {
            var files = Directory.GetFiles(folder);

            CopyFiles(files, destDir);
        }
    }

    private void CopyFiles(string[] files, string destDir, bool overwrite = true)
    {
        foreach (var file in files)
        {
            var fileName = Path.GetFileName(file);
            var destFilePath = Path.Combine(destDir, fileName);

            // Files with the same name in the destination are overwritten.
            File.Copy(file, destFilePath, true);
        }
    }

    private void CreateDirectoriesIfNotExists(params string[] dirs)
    {
        foreach (string tempLogs in dirs)
        {
            if (!Directory.Exists(tempLogs))
            {
                Directory.CreateDirectory(tempLogs);
            }
        }
    }

    private void DeleteDirectoryIfExists(string tempFolderPath)
    {
        if (Directory.Exists(tempFolderPath))
        {
            // Deletes recursively, so any staged files and subfolders go with it.
            Directory.Delete(tempFolderPath, true);
        }
    }
}

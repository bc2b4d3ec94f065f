/*
 * Drives a dialog for editing a mapping XML and keeps the raw string XmlContent and the editor's
 * TextDocument in step. SetContent seeds both from the caller's mapping. After that, each edit in
 * the editor copies the text back into XmlContent and rechecks the syntax, and that check
 * refreshes which commands may run. Server validation runs as a background task that holds IsBusy.
 * Each file dialog opens in the settings' MappingPath, which a successful import or export
 * updates. Save sets MappingUpdated and closes with true, and Close closes with false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Settings;
using NLog;
using Sharpnado.Tasks;
using Telerik.Windows.SyntaxEditor.Core.Text;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    /// <summary>
    /// The type arguments tie the dialog service and the settings service to the same user and
    /// server settings types.
    /// </summary>
    public class UpdateMappingViewModel<TExternalId, TUserSettings, TServerSetting> : DialogViewModelBase<bool>, IUpdateMappingViewModel<TExternalId>
        where TUserSettings : UserSettings<TServerSetting>, new()
        where TServerSetting : class, IServerSetting, new()
    {
        private readonly IDialogService<TUserSettings, TServerSetting> _dialogService;
        private readonly ISettingsService<TUserSettings, TServerSetting> _settingsService;
        private readonly IAppHelperService _appHelperService;
        private readonly IConnector<TExternalId> _connector;
        private readonly IPathProviderService _pathProviderService;
        private readonly IEaOutputService _eaOutputService;
        /// <summary>
        /// Starts as the suggested name for the save dialog and becomes the full path of the file
        /// after a successful import.
        /// </summary>
        private string _fileName = "Mapping.xml";
        /// <summary>
        /// Stored by SetContent and passed unchanged to server validation.
        /// </summary>
        private bool _isExport;
        private TExternalId _externalId;
        private string _xmlContent;
        private TextDocument _text;
        private bool _invalidXml;
        private string _xmlError;
        private bool _closeWindow;
        private bool _mappingUpdated;

        public UpdateMappingViewModel(IDialogService<TUserSettings, TServerSetting> dialogService, IAppHelperService appHelperService, ISettingsService<TUserSettings, TServerSetting> settingsService, IConnector<TExternalId> connector, IPathProviderService pathProviderService, IEaOutputService eaOutputService)
        {
            this._dialogService = dialogService;
            this._settingsService = settingsService;
            this._appHelperService = appHelperService;
            this._connector = connector;
            this._pathProviderService = pathProviderService;
            this._eaOutputService = eaOutputService;

            Title = Resources.MsgTitle_UpdateMapping;

            // These conditions are only re-read when InvalidateCanExecuteCommands raises
            // CanExecuteChanged. A change to InvalidXml or IsBusy therefore needs that call before
            // the buttons reflect it.
            SaveCommand = new DelegateCommand(SaveMapping, x => !InvalidXml && !IsBusy);
            HelpCommand = new DelegateCommand(Help);
            LoadFromFileCommand = new DelegateCommand(LoadMappingFromFile, CanExecuteLoadMappingFromFile);
            ExportToFileCommand = new DelegateCommand(ExportMappingToFileAsync, x => !string.IsNullOrEmpty(XmlContent) && !IsBusy);
            CloseWindowCommand = new DelegateCommand(CloseWindowInternal, x => !IsBusy);
            ValidateCommand = new DelegateCommand(ValidateMapping, x => !InvalidXml && !IsBusy);
        }

        public DelegateCommand HelpCommand { get; protected set; }
        public DelegateCommand SaveCommand { get; protected set; }
        public DelegateCommand LoadFromFileCommand { get; protected set; }
        public DelegateCommand ExportToFileCommand { get; protected set; }
        public DelegateCommand CloseWindowCommand { get; protected set; }
        public DelegateCommand ValidateCommand { get; protected set; }

        public string Title { get; set; }

        public string XmlContent
        {
            get => _xmlContent;
            set => SetProperty(ref _xmlContent, value);
        }

        public TextDocument Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        public bool InvalidXml
        {
            get => _invalidXml;
            set => SetProperty(ref _invalidXml, value);
        }

        public string XmlError
        {
            get => _xmlError;
            set => SetProperty(ref _xmlError, value);
        }

        public bool CloseWindow
        {
            get => _closeWindow;
            set => SetProperty(ref _closeWindow, value);
        }

        /// <summary>
        /// Set to true only by SaveMapping, which tells a save apart from a plain close.
        /// </summary>
        public bool MappingUpdated
        {
            get => _mappingUpdated;
            set => SetProperty(ref _mappingUpdated, value);
        }

        /// <summary>
        /// Must run before the dialog is used, because Text stays null until SetTextContent builds
        /// it and OnCloseUi dereferences Text. XmlContent is set first because the document is
        /// built from it.
        /// </summary>
        public void SetContent(string mappingString, TExternalId externalId, bool isExport)
        {
            _isExport = isExport;
            _externalId = externalId;
            SetXmlContent(mappingString);
            SetTextContent();
        }

        private void CloseWindowInternal(object a)
        {
            this.OnCloseUi(false);
        }

        /// <summary>
        /// OnCloseUi with true re-normalizes XmlContent before the base class closes the dialog.
        /// </summary>
        private void SaveMapping(object a)
        {
            this.MappingUpdated = true;
            this._eaOutputService.WriteOutput("Package mapping updated.");
            this.OnCloseUi(true);
        }

        private void ValidateMapping(object a)
        {
            // Starts Validate without awaiting it, and Validate handles its own exceptions.
            TaskMonitor.Create(Validate);
        }

        private async Task Validate()
        {
            // Rejects a second run while one is in progress. This check sits outside the try, so a
            // rejected call does not reset the running call's IsBusy flag.
            if (this.IsBusy) return;
            try
            {
                this.IsBusy = true;
                try
                {
                    // The progress bar is disposed when the using block ends, before any message
                    // box is shown.
                    using (_appHelperService.ShowProgressBar("Validate mapping on server..."))
                    {
                        // The Map is built from the current XmlContent, so a failure in its
                        // constructor lands in the general catch and is shown as an error.
                        await this._connector.ValidateMappingRulesAsync(this._externalId, new Map(this.XmlContent), this._isExport);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is reported as information, not as an error.
                    _eaOutputService.WriteOutput("Validation was canceled");
                    await _dialogService.MessageBox.ShowInfoAsync("Validation was canceled.", "EaAddin Info");
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error validate mapping.");
                    await _dialogService.MessageBox.ShowErrorAsync(e.Message, "Validate mapping");
                }
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        private void Help(object a)
        {
            var url = string.Empty;

            // Lowercasing makes the id match case-insensitive. An id that matches no case leaves
            // url empty, and nothing is opened.
            switch (this._settingsService.ConnectorId.ToLower())
            {
                case "jama":
                    url = Resources.HelpPage_MappingConfiguration_Jama_url;
                    break;
                case "polarion":
                    url = Resources.HelpPage_MappingConfiguration_Polarion_url;
                    break;
                case "codebeamer":
                    url = Resources.HelpPage_MappingConfiguration_Codebeamer_Url;
                    break;
            }

            if (!string.IsNullOrEmpty(url))
            {
                // UseShellExecute hands the URL to the shell, which opens it with the default
                // handler.
                new Process { StartInfo = { UseShellExecute = true, FileName = url } }.Start();
            }
        }

        private void LoadMappingFromFile(object a)
        {
            TaskMonitor.Create(LoadMappingFromFileAsync(a));
        }

        private async Task LoadMappingFromFileAsync(object a)
        {
            // Runs first so the dialog starts in a folder that exists.
            this.ConfigurePathProvided();
            var (success, file) = await this._dialogService.ShowOpenFileDialogAsync(DialogScope.UpdateMapping, this._settingsService.Settings.MappingPath, "Mapping Files (*.xml)|*.xml");

            if (success)
            {
                var content = string.Empty;
                // A failed read logs and shows the error and ends here, so the editor keeps its
                // mapping and the file name and folder stay as they were.
                try
                {
                    content = await File.ReadAllTextAsync(file);
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Error loading mapping from file '{file}'");
                    await _dialogService.MessageBox.ShowErrorAsync($"Error loading mapping file: {e.Message}", Resources.MsgTitle_UpdateMapping);
                    return;
                }

                // The loaded text is normalized and the editor document is rebuilt, which also
                // reruns the syntax check.
                SetXmlContent(content);
                SetTextContent();
                this._fileName = file;
                // Remembers the folder so the next open or save dialog starts there.
                this._settingsService.Settings.MappingPath = Path.GetDirectoryName(file);
                this._eaOutputService.WriteOutput($"Mapping imported from file '{Path.GetFileName(file)}'.");
            }
        }

        private bool CanExecuteLoadMappingFromFile(object a)
        {
            return !this.IsBusy;
        }

        private void ExportMappingToFileAsync(object a)
        {
            TaskMonitor.Create(ExportMappingToFile(a));
        }

        private async Task ExportMappingToFile(object a)
        {
            // Export writes XmlContent as it stands. Its command requires only non-empty content,
            // not valid XML.
            this.ConfigurePathProvided();

            var (success, file) = await this._dialogService.ShowSaveFileDialogAsync(DialogScope.UpdateMapping, this._settingsService.Settings.MappingPath, "Mapping Files (*.xml)|*.xml", this._fileName);

            if (success)
            {
                try
                {
                    await File.WriteAllTextAsync(file, this.XmlContent);
                    // Reached only after the write succeeds, so a failed write leaves MappingPath
                    // as it was.
                    this._settingsService.Settings.MappingPath = Path.GetDirectoryName(file);
                    this._eaOutputService.WriteOutput($"Mapping exported to file '{Path.GetFileName(file)}'.");
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Error saving mapping to file '{file}'");
                    await _dialogService.MessageBox.ShowErrorAsync($"Error saving mapping: {e.Message}", Resources.MsgTitle_UpdateMapping);
                }
            }
        }

        protected override void OnCloseUi(bool saveMapping)
        {
            // Detaches the editor so later document events no longer update XmlContent.
            this.Text.TextContentChanged -= this.TextOnTextContentChanged;
            this.CloseWindow = true;
            if (saveMapping)
            {
                // Reformats the XML through Map when it parses and keeps it unchanged otherwise.
                this.SetXmlContent(this.XmlContent);
            }

            base.OnCloseUi(saveMapping);
        }

        private void SetTextContent()
        {
            if (this.Text != null)
            {
                // Unsubscribing from the old document stops a replaced document from still pushing
                // text into XmlContent.
                this.Text.TextContentChanged -= this.TextOnTextContentChanged;
            }

            // Empty content gives an empty document, and CheckXmlSyntax then marks it invalid,
            // which disables Save and Validate.
            if (string.IsNullOrEmpty(XmlContent))
            {
                Text = new TextDocument();
            }
            else
            {
                Text = new TextDocument(XmlContent);
            }

            this.Text.TextContentChanged += this.TextOnTextContentChanged;

            CheckXmlSyntax();
        }

        private void TextOnTextContentChanged(object sender, TextContentChangedEventArgs e)
        {
            // Each change copies the whole current snapshot, so XmlContent always holds the full
            // editor text.
            XmlContent = Text.CurrentSnapshot.GetText();
            CheckXmlSyntax();
        }

        private void CheckXmlSyntax()
        {
            try
            {
                // An empty mapping is treated as invalid with a prompt message, without calling
                // the XML validator.
                if (string.IsNullOrEmpty(XmlContent))
                {
                    this.InvalidXml = true;
                    this.XmlError = "Please provide valid mapping xml.";
                    return;
                }

                // Two messages from the validator, for example, end up as one string joined by ",
                // ".
                var errors = Map.ValidateXml(XmlContent);
                this.InvalidXml = errors.Any();
                if (this.InvalidXml)
                {
                    this.XmlError = string.Join(", ", errors);
                    return;
                }

                this.XmlError = string.Empty;
            }
            finally
            {
                // The finally refreshes command states on every exit, whether the content is
                // empty, invalid or valid.
                InvalidateCanExecuteCommands();
            }
        }

        /// <summary>
        /// HelpCommand is not refreshed because it has no CanExecute condition.
        /// </summary>
        protected override void InvalidateCanExecuteCommands()
        {
            base.InvalidateCanExecuteCommands();

            this.SaveCommand.RaiseCanExecuteChanged();
            this.CloseWindowCommand.RaiseCanExecuteChanged();
            this.ExportToFileCommand.RaiseCanExecuteChanged();
            this.LoadFromFileCommand.RaiseCanExecuteChanged();
            this.ValidateCommand.RaiseCanExecuteChanged();
        }

        private void ConfigurePathProvided()
        {
            // Path.Exists returns false for null, empty or missing paths, and in each of those
            // cases the program-data mapping folder is used instead.
            if (!Path.Exists(this._settingsService.Settings.MappingPath))
            {
                this._settingsService.Settings.MappingPath = this._pathProviderService.ProgramDataMappingPath;
            }
        }

        private void SetXmlContent(string mapping)
        {
            if (string.IsNullOrEmpty(mapping))
            {
                XmlContent = string.Empty;
            }

            // Parsing into Map and writing back with ToXmlString normalizes the XML. If anything
            // throws, the given string is kept so that text which does not parse still reaches the
            // editor and CheckXmlSyntax can report it.
            try
            {
                Map map = new Map(mapping);
                XmlContent = map.ToXmlString();
            }
            catch
            {
                XmlContent = mapping;
            }
        }
    }
}

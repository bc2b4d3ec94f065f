/*
 * Base view model for a dialog that imports, exports or updates a mapping between a selected
 * package element and a project from an external connector. The constructor first derives the
 * title, button caption and import/export mode from the direction. It then lets subclasses inspect
 * the package and resolves the mapping file, preferring the remembered last path over the default
 * in the program-data mapping folder when that file exists. Changing the mapping file or the
 * project updates validity flags and re-queries command enablement on the UI thread, and a project
 * change also starts the subclass's detail loading. Execute closes the dialog with true and Cancel
 * with false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Mapping;
using Nito.AsyncEx;
using AlraNex.Connect.Common.Addin.Settings;
using Microsoft.Extensions.Logging;
using AlraNex.Connect.Common.Settings;
using Sharpnado.Tasks;
using System.IO;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using AlraNex.Connect.Common.Addin.Properties;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
  public abstract class PackageConfigurationViewModel<TExternalId, TUserSettings, TServerSetting> : DialogViewModelBase<bool>
      where TUserSettings : UserSettings<TServerSetting>, new()
      where TServerSetting : class, IServerSetting, new()
  {
    protected string _defaultMappingPath;
    protected string _defaultExportMapping;

    protected readonly AsyncLock _LoadProjectDetailsLock;

    protected IConnector<TExternalId> _connector;
    /// <summary>
    /// Holds the Id of the last non-null project accepted by the SelectedProject setter; clearing
    /// the selection leaves the earlier Id in place.
    /// </summary>
    protected TExternalId _previousSelectedProject;

    protected PackageSettingStatus _settingsStatus;

    protected readonly ISettingsService<TUserSettings, TServerSetting> _settingsService;
    protected readonly IDialogService<TUserSettings, TServerSetting> _dialogService;
    protected readonly IAppHelperService _appHelperService;
    protected readonly IPathProviderService _pathProviderService;

    public PackageConfigurationViewModel(
        ISettingsService<TUserSettings, TServerSetting> settingsService,
        IDialogService<TUserSettings, TServerSetting> dialogService,
        IAppHelperService appHelperService,
        MelteBex.Components.EAAddinFramework.Contracts.Types.Element selectedPackageElement,
        string defaultImportMapping,
        string defaultExportMapping,
        Direction direction,
        IConnector<TExternalId> connector,
        IPathProviderService pathProviderService)
    {
      _settingsService = settingsService;
      _dialogService = dialogService;
      _appHelperService = appHelperService;
      _pathProviderService = pathProviderService;

        _LoadProjectDetailsLock = new AsyncLock();

      _connector = connector;

      // Project values are changeable only when the helper reports no last sync on the package;
      // IsControlSelectProjectEnabled combines this with CanEditProjects.
      _allowChangeProjectValues = !EaTaggedValueHelper.LastSyncIsSet(selectedPackageElement);

      DataFlow = direction;
      // Undefined is handled as an import: IsImport is set, so the import default mapping and the
      // last import path apply. Any direction outside the three handled values throws.
      if (DataFlow == Direction.Undefined)
      {
        Title = "Update Mapping";
        ImportButtonCaption = Resources.ConfigurationSimpleViewModel_UpdateButtonCaption;
        IsImport = true;
      }
      else if (DataFlow == Direction.ToEa)
      {
        Title = $"Import from {_settingsService.ProductDisplayName} into [{selectedPackageElement.Name}]";
        ImportButtonCaption = Resources.ConfigurationSimpleViewModel_ImportButtonCaption;
        IsImport = true;
      }
      else if (DataFlow == Direction.FromEa)
      {
        Title = "Export [" + selectedPackageElement.Name + "] to " + _settingsService.ProductDisplayName;
        ImportButtonCaption = Resources.ConfigurationSimpleViewModel_ExportButtonCaption;
      }
      else
      {
        throw new System.NotSupportedException($"direction: {direction}");
      }

      // Runs inside the base constructor, before mapping resolution and before any command exists,
      // so an override runs before the subclass constructor body and cannot rely on what that body
      // assigns.
      EvaluatePackageSettings(selectedPackageElement);

      if (IsImport)
      {
        // Example: with ProgramDataMappingPath "Mappings" and defaultImportMapping "import.xml"
        // the default is "Mappings\import.xml". The remembered last import path replaces it only
        // if that file still exists.
        this._defaultMappingPath = Path.Combine(_pathProviderService.ProgramDataMappingPath, defaultImportMapping);
        this._selectedMappingFilePath = this._defaultMappingPath;
        if (File.Exists(_settingsService.Settings.Mapping.LastImportMappingFilePath))
        {
          this._selectedMappingFilePath = _settingsService.Settings.Mapping.LastImportMappingFilePath;
        }
      }
      else
      {
        this._defaultMappingPath = Path.Combine(_pathProviderService.ProgramDataMappingPath, defaultExportMapping);
        this._selectedMappingFilePath = this._defaultMappingPath;
        if (File.Exists(_settingsService.Settings.Mapping.LastExportMappingFilePath))
        {
          this._selectedMappingFilePath = _settingsService.Settings.Mapping.LastExportMappingFilePath;
        }
      }

      // The backing field was assigned directly, so EvaluateMappingFile has not run and
      // SelectedMappingFile stays null. The validity setter may run now, before the commands
      // exist, which is why InvokeEvents null-checks them.
      IsMappingFileValid = File.Exists(_selectedMappingFilePath);
      ExecuteCommand = new DelegateCommand(ExecuteInternal, OperationCanExecute);
      CancelCommand = new DelegateCommand(CancelInternal);
      UseDefaultMappingCommand = new DelegateCommand(SetDefaultMappingFile, SetDefaultMappingFileCanExecute);
      SelectMappingFileCommand = new DelegateCommand(OpenMappingFileDialog, OpenMappingFileDialogCanExecute);
      // isExport is the inverse of IsImport, so the Undefined direction validates as an import.
      // The task is not awaited; ValidateFileMappingAsync catches and reports its own errors.
      ValidateMappingCommand = new DelegateCommand(x =>
      {
        if (IsMappingFileValid && SelectedProject != null)
        {
          TaskMonitor.Create(ValidateFileMappingAsync(SelectedProject.Id, SelectedMappingFilePath, !IsImport));
        }
      }, ValidateMappingCanExecute);

      // List<T> raises no change notifications, so items added to _projects later show up in
      // Projects only after the view is refreshed.
      _projects = new List<IProject<TExternalId>>();
      Projects = new ListCollectionView(_projects);
      Projects.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

      SelectedPackageName = selectedPackageElement.Name;

      // Called last, once commands, the projects view and the package name are set, so overrides
      // can read all of them.
      EvaluateImportExportButtonEnabledState();
    }

    protected abstract void EvaluateImportExportButtonEnabledState();

    public string Title { get; set; }
    public string SelectedPackageName { get; set; }
    public string ImportButtonCaption { get; set; }

    public DelegateCommand ExecuteCommand
    {
      get;
      protected set;
    }

    /// <summary>
    /// Same condition as ValidateMappingCanExecute; both are re-queried through RaiseUpdateCommands
    /// when mapping validity or the project changes.
    /// </summary>
    protected virtual bool OperationCanExecute(object obj)
    {
      return IsMappingFileValid && SelectedProject != null;
    }

    public DelegateCommand CancelCommand
    {
      get;
      protected set;
    }

    public DelegateCommand UseDefaultMappingCommand { get; }

    public DelegateCommand SelectMappingFileCommand { get; }

    public DelegateCommand ValidateMappingCommand { get; }

    public ICollectionView Projects { get; private set; }

    protected List<IProject<TExternalId>> _projects;

    public IProject<TExternalId> SelectedProject
    {
      get
      {
        return _selectedProject;
      }
      set
      {
        // The block runs only when the value actually changes, so reselecting the same project
        // starts no new detail load.
        if (SetProperty(ref _selectedProject, value))
        {
          this.RaiseUpdateCommands();

          // Started without awaiting and also for a null selection, so LoadProjectDetailsAsync
          // must cope with SelectedProject being null.
          TaskMonitor.Create(LoadProjectDetailsAsync);

          if (_selectedProject != null)
          {
            _previousSelectedProject = _selectedProject.Id;
          }
        }
      }
    }

    protected IProject<TExternalId> _selectedProject;

    private bool _canPressImportButton;

    public bool CanPressImportButton
    {
      get => _canPressImportButton;
      set => SetProperty(ref _canPressImportButton, value);
    }

    private bool _canEditProjects;

    public bool CanEditProjects
    {
      get => _canEditProjects;
      set
      {
        if (SetProperty(ref _canEditProjects, value))
        {
          // IsControlSelectProjectEnabled has no backing field, so its change has to be announced
          // here by name.
          UpdatePropertyChanged("IsControlSelectProjectEnabled");
        }
      }
    }

    public bool IsControlSelectProjectEnabled
    {
      get { return AllowChangeProjectValues && CanEditProjects; }
    }

    protected Direction _dataFlow;

    public Direction DataFlow
    {
      get => _dataFlow;
      set => SetProperty(ref _dataFlow, value);
    }

    private bool _loading;

    public bool Loading
    {
      get => _loading;
      set => SetProperty(ref _loading, value);
    }
    protected bool _allowChangeProjectValues = true;

    public bool AllowChangeProjectValues
    {
      get => _allowChangeProjectValues;
      set => SetProperty(ref _allowChangeProjectValues, value);
    }

    #region IsMappingFileValid

    protected bool _isMappingFileValid;

    public bool IsMappingFileValid
    {
      get
      {
        return _isMappingFileValid;
      }
      set
      {
        // On a change, commands are re-queried and the tooltip becomes the file name or an error
        // text. It reads _selectedMappingFilePath, so that field must already hold the new path.
        if (SetProperty(ref _isMappingFileValid, value))
        {
          RaiseUpdateCommands();
          if (_isMappingFileValid)
          {
            this.MappingToolTip = Path.GetFileName(this._selectedMappingFilePath);
          }
          else
          {
            this.MappingToolTip = "Invalid mapping file path";
          }
        }
      }
    }

    #endregion

    private bool _isImport;

    public bool IsImport
    {
      get => _isImport;
      // Raises no property-change notification, so a binding sees only the value present when it
      // first reads it.
      protected set => _isImport = value;
    }

    protected string _selectedMappingFilePath;

    public string SelectedMappingFilePath
    {
      get => _selectedMappingFilePath;
      set
      {
        // Only a different path triggers EvaluateMappingFile; assigning the same path again
        // neither re-checks the file nor re-saves it.
        if (SetProperty(ref _selectedMappingFilePath, value))
        {
          EvaluateMappingFile();
        }
      }
    }

    public string SelectedMappingFile
    {
      get => _selectedMappingFile;
      set => SetProperty(ref _selectedMappingFile, value);
    }

    /// <summary>
    /// A valid path is remembered under the import or export setting, which the next dialog's
    /// constructor prefers. An invalid path leaves SelectedMappingFile and the stored path
    /// unchanged.
    /// </summary>
    private void EvaluateMappingFile()
    {
      this.IsMappingFileValid = File.Exists(_selectedMappingFilePath);

      if (this.IsMappingFileValid)
      {
        this.SelectedMappingFile = Path.GetFileName(_selectedMappingFilePath);
        if (this.IsImport)
        {
          _settingsService.Settings.Mapping.LastImportMappingFilePath = _selectedMappingFilePath;
        }
        else
        {
          _settingsService.Settings.Mapping.LastExportMappingFilePath = _selectedMappingFilePath;
        }
      }
    }

    private string _selectedMappingFile;

    public string MappingToolTip
    {
      get
      {
        return this._mappingToolTip;
      }
      set
      {
        SetProperty(ref _mappingToolTip, value);
      }
    }
    private string _mappingToolTip;

    protected void ExecuteInternal(object obj)
    {
      OnCloseUi(true);
    }

    protected void CancelInternal(object obj)
    {
      OnCloseUi(false);
    }

    protected virtual bool ValidateMappingCanExecute(object obj)
    {
      return IsMappingFileValid && SelectedProject != null;
    }

    protected virtual bool SetDefaultMappingFileCanExecute(object obj)
    {
      return true;
    }

    protected virtual bool OpenMappingFileDialogCanExecute(object obj)
    {
      return true;
    }

    /// <summary>
    /// Loading stays true and the wait cursor stays shown until the using scope ends. Loading is
    /// cleared in finally on every exit, including the early return for an empty file.
    /// </summary>
    public async Task ValidateFileMappingAsync(TExternalId externaId, string mappingFileName, bool isExport)
    {
      this.Loading = true;
      try
      {
        using (var busyScope = _appHelperService.ShowWaitCursor(this))
        {
          if (File.Exists(mappingFileName))
          {
            string mappingFileContent = await File.ReadAllTextAsync(mappingFileName);

            // An empty file is reported and the connector is never called; only content that
            // passes this check reaches ValidateMappingRulesAsync.
            if (String.IsNullOrEmpty(mappingFileContent))
            {
              await this._dialogService.MessageBox.ShowErrorAsync(
                  String.Concat("Mapping file ", Path.GetFileName(mappingFileName), " is empty."),
                  Resources.ErrorMsgTitle_InvalidXml);

              return;
            }

            await _connector.ValidateMappingRulesAsync(externaId, new Map(mappingFileContent), isExport);
          }
          else
          {
            await this._dialogService.MessageBox.ShowErrorAsync(
                String.Concat("Mapping file ", Path.GetFileName(mappingFileName), " not found."),
                Resources.ErrorMsgTitle_InvalidXml);
          }
        }
      }
      catch (Exception ex)
      {
        // Any exception, including one from the connector, is shown to the user and logged rather
        // than rethrown, so the unawaited caller never sees it.
        await this._dialogService.MessageBox.ShowErrorAsync(
            string.Format(Resources.ErrMsg_UnknownError, ex.Message),
            Resources.ErrMsgTitle_UnknownError);

        _logger.Error(ex, "Error on 'ValidateMappingAsync'.");
      }
      finally
      {
        this.Loading = false;
      }
    }

    protected void OpenMappingFileDialog(object i)
    {
      // If the current path is null or its folder no longer exists, GetDirectoryName or
      // Directory.Exists fails the check and the dialog opens in the program-data mapping folder.
      string initialDirectory = Path.GetDirectoryName(this._selectedMappingFilePath);
      if (!Directory.Exists(initialDirectory))
      {
        initialDirectory = this._pathProviderService.ProgramDataMappingPath;
      }
      // SelectedMappingFile is passed as the initial file name; it is null until a valid path has
      // been evaluated through the SelectedMappingFilePath setter.
      var selectMappingFileResult = _dialogService.ShowOpenFileDialog(DialogScope.ConfigureImportExport, initialDirectory, "Mapping Files (*.xml)|*.xml", this.SelectedMappingFile);
      if (selectMappingFileResult.success)
      {
        // Assigned through the property so validation, tooltip update and persistence of the last
        // path all run.
        this.SelectedMappingFilePath = selectMappingFileResult.selectedFile;
      }
    }

    protected void SetDefaultMappingFile(object i)
    {
      // If the default file is missing, the current selection is kept unchanged.
      if (File.Exists(this._defaultMappingPath))
      {
        SelectedMappingFilePath = this._defaultMappingPath;
      }
    }

    protected void RaiseUpdateCommands()
    {
      // Callers include property setters that may run off the UI thread, such as after
      // asynchronous loading, so the CanExecuteChanged events are marshalled to the UI thread.
      _appHelperService.InvokeOnUIThread(InvokeEvents, true);
    }

    protected virtual void EvaluatePackageSettings(Element selectedPackageElement)
    {
    }

    private void InvokeEvents()
    {
      // Null-conditional because the IsMappingFileValid setter can reach here from the constructor
      // before the commands are created. Only these two commands are re-queried.
      this.ExecuteCommand?.RaiseCanExecuteChanged();
      this.ValidateMappingCommand?.RaiseCanExecuteChanged();
    }

    protected abstract Task LoadProjectsAsync();

    /// <summary>
    /// Started from the SelectedProject setter on every change of selection, including to null.
    /// </summary>
    protected abstract Task LoadProjectDetailsAsync();
  }
}

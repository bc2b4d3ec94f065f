using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.ServerConnection;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using Sharpnado.Tasks;

namespace AlraNex.Connect.Codebeamer.Addin;

/// <summary>
/// The package configuration dialog for Codebeamer, over the connector's direct connection: the server's projects and streams,
/// the selected project's trackers, the selected tracker's baselines. The main button is enabled once a project, a tracker and a
/// valid mapping file are chosen; baseline and stream are optional.
/// </summary>
public class CodebeamerPackageConfigurationViewModel : PackageConfigurationViewModel<int, CodebeamerUserSettings, CodebeamerServerSetting>
{
    private readonly CodebeamerDirect _direct;
    private readonly Element _packageElement;
    private List<TrackerInfo> _trackers = [];
    private TrackerInfo _selectedTracker;
    private List<CodebeamerBaseline> _baselines = [];
    private CodebeamerBaseline _selectedBaseline;
    private List<StreamItem> _streams = [];
    private StreamItem _selectedStream;

    public CodebeamerPackageConfigurationViewModel(
        ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting> settingsService,
        IDialogService<CodebeamerUserSettings, CodebeamerServerSetting> dialogService,
        IAppHelperService appHelperService,
        IPathProviderService pathProviderService,
        Element selectedPackageElement,
        Direction direction,
        IConnector<int> connector,
        CodebeamerDirect direct)
        : base(settingsService, dialogService, appHelperService, selectedPackageElement, pathProviderService.NameProvider.ImportMapping,
            pathProviderService.NameProvider.ExportMapping, direction, connector, pathProviderService)
    {
        _direct = direct;
        _packageElement = selectedPackageElement;
        PropertyChanged += (sender, e) =>
        {
            if (e.PropertyName is nameof(SelectedProject) or nameof(SelectedTracker) or nameof(IsMappingFileValid))
            {
                EvaluateImportExportButtonEnabledState();
            }
        };
        TaskMonitor.Create(LoadProjectsAsync);
    }

    public List<TrackerInfo> Trackers
    {
        get => _trackers;
        private set => SetProperty(ref _trackers, value);
    }

    /// <summary>
    /// A new tracker loads its baselines; the baseline of another tracker is dropped.
    /// </summary>
    public TrackerInfo SelectedTracker
    {
        get => _selectedTracker;
        set
        {
            if (SetProperty(ref _selectedTracker, value))
            {
                SelectedBaseline = null;
                TaskMonitor.Create(() => LoadingAsync(async () => Baselines = await _direct.GetBaselinesByTrackerAsync(value)));
            }
        }
    }

    public List<CodebeamerBaseline> Baselines
    {
        get => _baselines;
        private set => SetProperty(ref _baselines, value);
    }

    public CodebeamerBaseline SelectedBaseline
    {
        get => _selectedBaseline;
        set => SetProperty(ref _selectedBaseline, value);
    }

    public List<StreamItem> Streams
    {
        get => _streams;
        private set => SetProperty(ref _streams, value);
    }

    public StreamItem SelectedStream
    {
        get => _selectedStream;
        set => SetProperty(ref _selectedStream, value);
    }

    /// <summary>
    /// What the dialog configured for the package: project, tracker, baseline, stream, direction and the mapping file's content.
    /// </summary>
    public CodebeamerPackageConfiguration GetPackageConfiguration(string selectedPackageGuid) =>
        new(_packageElement, selectedPackageGuid)
        {
            ProjectId = SelectedProject.Id.ToString(),
            TrackerId = SelectedTracker.Id.ToString(),
            BaselineId = SelectedBaseline?.Id,
            StreamId = SelectedStream?.Id,
            Direction = DataFlow,
            MappingString = File.ReadAllText(SelectedMappingFilePath),
        };

    protected override void EvaluateImportExportButtonEnabledState()
    {
        CanPressImportButton = SelectedProject != null && SelectedTracker != null && IsMappingFileValid;
        RaiseUpdateCommands();
    }

    protected override bool OperationCanExecute(object obj) => CanPressImportButton;

    /// <summary>
    /// The server's projects (the list view shows them after its Refresh, on the UI thread) and streams.
    /// </summary>
    protected override Task LoadProjectsAsync() => LoadingAsync(async () =>
    {
        var projects = await _direct.GetProjectsAsync(null);
        _appHelperService.InvokeOnUIThread(() =>
        {
            _projects.AddRange(projects.Select(p => new Project<int> { Id = p.Id, Name = p.Name }));
            Projects.Refresh();
        });
        Streams = await _direct.GetStreamsAsync();
        CanEditProjects = true;
    });

    /// <summary>
    /// The selected project's trackers; the tracker of another project is dropped.
    /// </summary>
    protected override async Task LoadProjectDetailsAsync()
    {
        using (await _LoadProjectDetailsLock.LockAsync())
        {
            SelectedTracker = null;
            await LoadingAsync(async () => Trackers = await _direct.GetTrackersAsync(SelectedProject.Id));
        }
    }

    /// <summary>
    /// A server call while the dialog shows Loading; its failure is shown in the error box and logged.
    /// </summary>
    private async Task LoadingAsync(Func<Task> load)
    {
        Loading = true;
        try
        {
            await load();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error loading from the Codebeamer server.");
            await _dialogService.MessageBox.ShowErrorAsync(string.Format(Resources.ErrMsg_UnknownError, ex.Message), Resources.ErrMsgTitle_UnknownError);
        }
        finally
        {
            Loading = false;
        }
    }
}

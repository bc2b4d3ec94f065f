/*
 * A dialog model that shows the user a summary of a pending action; Continue closes it with true
 * and Cancel with false. ActionType chooses the direction (Import goes to EA, Export comes from
 * EA) and also the Title and SyncMessage text. Unassign and delete actions list the affected items
 * from a string list. Import and export show counts from a Changes object, written with Bold and
 * Italic tags. The Diff command only raises DiffClick, so a subscriber has to act on it.
 */
using System.Collections.Generic;
using System.Text;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls.ViewModels;
using System;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    public class ChangesViewModel : DialogViewModelBase<bool>
    {
        /// <summary>
        /// None has no title case and no message case, so both come out as empty strings.
        /// </summary>
        public enum ActionType
        {
            None,
            UnassignStereotype,
            DeleteElements,
            Import,
            Export
        }

        private readonly ISettingsService _settingsService;
        private readonly DelegateCommand _continueCommand;
        private readonly DelegateCommand _cancelCommand;
        private readonly DelegateCommand _diffCommand;
        private readonly DelegateCommand _showPreviewHelpCommand;

        public DelegateCommand DiffCommand => _diffCommand;

        public DelegateCommand ContinueCommand => _continueCommand;

        public DelegateCommand CancelCommand => _cancelCommand;

        public DelegateCommand ShowPreviewHelpCommand => _showPreviewHelpCommand;

        readonly ActionType _actionType;
        readonly Changes _changes;
        Direction _direction;
        /// <summary>
        /// Stays an empty list when the import/export constructor is used, and is read only for the
        /// unassign and delete messages.
        /// </summary>
        List<string> _actionResult = new List<string>();
        /// <summary>
        /// When true, an export summary shows only diagram counts and leaves out element counts.
        /// </summary>
        private readonly bool _diagramsOnly;

        /// <summary>
        /// Constructor for list-style actions. _changes stays null, so an Import or Export type
        /// passed here gives an empty SyncMessage. Only this constructor creates the preview-help
        /// command.
        /// </summary>
        public ChangesViewModel(ISettingsService settingsService, ActionType actionType, List<string> actionResult)
        {
            this._actionType = actionType;
            // UpdateDirection reads _actionType, so it has to run after that field is assigned.
            UpdateDirection();

            this._actionResult = actionResult;
            this._changes = null;
            _settingsService = settingsService;
            this._continueCommand = new DelegateCommand(OnContinue);
            this._cancelCommand = new DelegateCommand(OnCancel);
            this._diffCommand = new DelegateCommand(OnDiff);
            this._showPreviewHelpCommand = new DelegateCommand(OnShowPreviewHelp);
            this.IsCalloutVisible = false;
        }

        /// <summary>
        /// Constructor for import and export. It does not create the help command, so that
        /// property is null here.
        /// </summary>
        public ChangesViewModel(ISettingsService settingsService, ActionType actionType, Changes changes, bool diagramsOnly)
        {
            // IsCalloutVisible is not set here and keeps its default of false.
            _diagramsOnly = diagramsOnly;
            _actionType = actionType;
            UpdateDirection();

            this._changes = changes;
            _settingsService = settingsService;
            this._continueCommand = new DelegateCommand(OnContinue);
            this._cancelCommand = new DelegateCommand(OnCancel);
            this._diffCommand = new DelegateCommand(OnDiff);
        }

        /// <summary>
        /// Maps Import to ToEa and Export to FromEa; every other action gets Undefined, which later
        /// makes BuildSyncChangesString return an empty string.
        /// </summary>
        private void UpdateDirection()
        {
            switch (_actionType)
            {
                case ActionType.Import:
                    this._direction = Direction.ToEa;
                    break;
                case ActionType.Export:
                    this._direction = Direction.FromEa;
                    break;
                default:
                    this._direction = Direction.Undefined;
                    break;
            }
        }

        public string Title
        {
            get
            {
                switch (_actionType)
                {
                    case ActionType.Import:
                    case ActionType.Export:
                        // Import and Export both reach here, and the direction set by
                        // UpdateDirection picks the import or export resource format, filled with
                        // the product display name.
                        return _direction == Direction.ToEa
                            ? string.Format(AlraNex.Connect.Common.Addin.Properties.Resources.MenuImport, _settingsService.ProductDisplayName)
                            : string.Format(AlraNex.Connect.Common.Addin.Properties.Resources.MenuExport, _settingsService.ProductDisplayName);
                    case ActionType.UnassignStereotype:
                        return "Unassign 'deleted' Stereotype";
                    case ActionType.DeleteElements:
                        return "Delete Elements from EA Project";
                }

                return "";
            }
        }


        /// <summary>
        /// Raised by the diff command; with no subscriber, clicking Diff does nothing.
        /// </summary>
        public event Action DiffClick;

        private void OnContinue(object obj)
        {
            OnCloseUi(true);
        }

        private void OnCancel(object obj)
        {
            OnCloseUi(false);
        }

        private void OnDiff(object obj)
        {
            DiffButtonClick();
        }

        /// <summary>
        /// Toggles the callout and then announces PreviewHelpText, so bindings read the help text
        /// again even though its value did not change.
        /// </summary>
        private void OnShowPreviewHelp(object obj)
        {
            // Callout ggf. ausblenden:
            IsCalloutVisible = !IsCalloutVisible;

            OnPropertyChanged(nameof(PreviewHelpText));
        }

        private void DiffButtonClick()
        {
            DiffClick?.Invoke();
        }

        /// <summary>
        /// Built again on every read from the current state; no change notification is ever raised
        /// for it.
        /// </summary>
        public string SyncMessage
        {
            get { return GetSyncMessage(); }
        }
        private bool _enableDiffButton;

        public bool EnableDiffButton
        {
            get { return _enableDiffButton; }
            set
            {
                // The equality check keeps a repeated assignment from raising a redundant
                // PropertyChanged.
                if (_enableDiffButton == value)
                {
                    return;
                }

                _enableDiffButton = value;
                OnPropertyChanged(nameof(EnableDiffButton));
            }
        }

        bool _isCalloutVisible;
        public bool IsCalloutVisible
        {
            get => _isCalloutVisible;
            set
            {
                this.SetProperty(ref this._isCalloutVisible, value);
            }
        }

        Uri _alraNexProductPageUrl;

        public Uri AlraNexProductPageUrl
        {
            get => _alraNexProductPageUrl;
            set
            {
                if (_alraNexProductPageUrl == value)
                {
                    return;
                }

                _alraNexProductPageUrl = value;
                OnPropertyChanged(nameof(AlraNexProductPageUrl));
            }
        }
        Uri _productPageUrl;

        public Uri ProductPageUrl
        {
            get => _productPageUrl;
            set
            {
                this.SetProperty(ref this._productPageUrl, value);
            }
        }

        string _previewHelpText;

        public string PreviewHelpText
        {
            get => _previewHelpText;
            set
            {
                this.SetProperty(ref this._previewHelpText, value);
            }
        }

        private string GetSyncMessage()
        {
            switch (_actionType)
            {
                case ActionType.UnassignStereotype:
                    return BuildActionResultString("Continuing will unassign 'deleted' stereotype from following elements:");
                case ActionType.DeleteElements:
                    return BuildActionResultString("Continuing will remove following elements from EA project:");
                case ActionType.Import:
                case ActionType.Export:
                    if (_changes != null)
                    {
                        return BuildSyncChangesString();
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// Writes the header, a blank line, then one quoted bullet per item; for example ["A","B"]
        /// gives the header, a blank line, then - "A" and - "B".
        /// </summary>
        private string BuildActionResultString(string actionToBePerformed)
        {
            var sb = new StringBuilder();
            sb.AppendLine(actionToBePerformed);
            sb.AppendLine();

            foreach (var data in _actionResult)
            {
                sb.Append("- \"").Append(data).AppendLine("\"");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The import summary always lists the three element counts. The export summary lists them
        /// unless _diagramsOnly is set, then adds the diagram counts. Any other direction gives an
        /// empty string.
        /// </summary>
        private string BuildSyncChangesString()
        {
            var sb = new StringBuilder();
            var description = "Continuing the {0} leads to the following changes in {1}.";

            if (_direction == Direction.ToEa)
            {
                sb.AppendFormat(description, "import", "the EA repository");
                sb.AppendLine().AppendLine();

                sb.AppendLine(GetChangeString("element", _changes.CreateCount, "added"));
                sb.AppendLine(GetChangeString("element", _changes.UpdateCount, "changed"));
                sb.AppendLine(GetChangeString("element", _changes.DeleteCount, "marked as deleted"));

                sb.AppendLine().AppendLine();
            }
            else if (_direction == Direction.FromEa)
            {
                sb.AppendFormat(description, "export", this._settingsService.ProductDisplayName);
                sb.AppendLine().AppendLine();
                if (!_diagramsOnly)
                {
                    sb.AppendLine(GetChangeString("element", _changes.CreateCount, "added"));
                    sb.AppendLine(GetChangeString("element", _changes.UpdateCount, "changed"));
                    sb.AppendLine(GetChangeString("element", _changes.DeleteCount, "marked as deleted"));
                    sb.AppendLine();
                }

                AppendDiagramChanges(sb);
                
                sb.AppendLine();
            }
            return sb.ToString();
        }

        private void AppendDiagramChanges(StringBuilder sb)
        {
            
            // In diagrams-only mode the three diagram lines are always written, even when every
            // count is zero.
            if (_changes.Diagrams.HasChanges || this._diagramsOnly)
            {
                sb.AppendLine(GetChangeString("diagram", _changes.Diagrams.Created.Count, "added"));
                sb.AppendLine(GetChangeString("diagram", _changes.Diagrams.Updated.Count, "changed"));
                sb.AppendLine(GetChangeString("diagram", _changes.Diagrams.Deleted.Count, "marked as deleted"));
                sb.AppendLine();
            }
        }

        /// <summary>
        /// This overload treats only the exact strings "0" and "1" as zero and singular; for
        /// example "3" with "element" and "added" gives "&lt;Bold&gt;3&lt;/Bold&gt; elements will
        /// be added."
        /// </summary>
        private string GetChangeString(string type, string count, string action)
        {

            var changeStringTemplate = "<Bold>{0}</Bold> {1}{2} will be {3}.";
            var changeStringTemplateZero = "<Italic>(no {0}s will be {1})</Italic>";

            if (count == "0")
            {
                return string.Format(changeStringTemplateZero, type, action);
            }
            else
            {
                return string.Format(changeStringTemplate, count, type, count != "1" ? "s" : "", action);
            }
        }

        /// <summary>
        /// For example 1, "diagram", "changed" gives "&lt;Bold&gt;1&lt;/Bold&gt; diagram will be
        /// changed.", and 0 gives "&lt;Italic&gt;(no diagrams will be changed)&lt;/Italic&gt;".
        /// </summary>
        private string GetChangeString(string type, int count, string action)
        {

            var changeStringTemplate = "<Bold>{0}</Bold> {1}{2} will be {3}.";
            var changeStringTemplateZero = "<Italic>(no {0}s will be {1})</Italic>";

            if (count == 0)
            {
                return string.Format(changeStringTemplateZero, type, action);
            }
            else
            {
                return string.Format(changeStringTemplate, count, type, count != 1 ? "s" : "", action);
            }
        }
    }
}

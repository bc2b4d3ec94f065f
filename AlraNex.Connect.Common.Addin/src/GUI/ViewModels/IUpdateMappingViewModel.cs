using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Controls.ViewModels;
using Telerik.Windows.SyntaxEditor.Core.Text;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

/// <summary>
/// Represents <c>UpdateMappingViewModel</c> from V15 without UI representation requirements.
/// </summary>
/// <typeparam name="TExternalId">The type of the external id.</typeparam>
public interface IUpdateMappingViewModel<TExternalId> : IDialogViewModelBase<bool>
{
    /// <summary>
    /// Gets a value indicating whether content is valid.
    /// </summary>
    bool InvalidXml { get; set; }

    /// <summary>
    /// The command to setup the mapping manually via XML-editor.
    /// </summary>
    DelegateCommand LoadFromFileCommand { get; }

    /// <summary>
    /// Gets a value indicating whether the mapping was updated.
    /// </summary>
    bool MappingUpdated { get; set; }

    /// <summary>
    /// Gets the document to edit mapping in XML-Editor.
    /// </summary>
    TextDocument Text { get; set; }

    /// <summary>
    /// Gets the title of Update Mapping-Dialog.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Gets the content of the editor as mapping-string.
    /// </summary>
    string XmlContent { get; set; }

    /// <summary>
    /// Gets a value indicating whether the schema is forbidden.
    /// </summary>
    string XmlError { get; set; }

    /// <summary>
    /// Set the mapping and loads it to editor. Validates the content of the editor.
    /// </summary>
    /// <param name="mappingString">the mapping-string.</param>
    /// <param name="externalId">Id of module to read model-sample.</param>
    /// <param name="isExport">true for export, false for import.</param>
    void SetContent(string mappingString, TExternalId externalId, bool isExport);
}

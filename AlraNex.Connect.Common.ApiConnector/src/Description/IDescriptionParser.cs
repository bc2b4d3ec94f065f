/*
 * Declares a parser over a description that can carry one diagram attachment; it exposes the
 * parsed text, modification time and diagram identifier, and its update methods each return a
 * bool.
 */
namespace AlraNex.Connect.Common.ApiConnector.Description;

public interface IDescriptionParser
{
    DateTime ModifiedUtc { get; }
    string DescriptionText { get; }
    bool HasAttachment { get; }
    string DiagramGuid { get; }

    bool CreateUpdateAttachment(
        string diagramGuid,
        DateTime modifyUtcDate,
        string fileHash,
        string title,
        string source,
        string extension);

    string GenerateDescriptionValue();

    bool IsHashDifferent(string newHash);

    bool SetImageSize(int width, int height);

    bool UpdateDescriptionText(string descriptionText);
}

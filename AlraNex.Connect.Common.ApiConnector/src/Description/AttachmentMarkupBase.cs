/*
 * Base for attachment descriptions with settable identity, title, hash, source and extension;
 * Width and Height start at -1 and only derived types can set them.
 */
namespace AlraNex.Connect.Common.ApiConnector.Description;
public abstract class AttachmentMarkupBase : IAttachmentMarkup
{
    public string Guid { get; set; } = string.Empty;
    public DateTime ModifiedUtc { get; set; } = DateTime.MinValue;
    public string Title { get; set; } = string.Empty;
    public string FileHash { get; set; } = string.Empty;
    public string Source { get; set; } = string.Empty;
    public int Width { get; protected set; } = -1;
    public int Height { get; protected set; } = -1;
    public string Extension { get; set; } = string.Empty;
}

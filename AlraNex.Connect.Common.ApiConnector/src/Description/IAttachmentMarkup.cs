/*
 * Data an attachment exposes for a description: identity, read-only image size, modification time,
 * title, hash, source and extension.
 */
using System;

namespace AlraNex.Connect.Common.ApiConnector.Description
{
	public interface IAttachmentMarkup
	{
		string Guid { get; set; }
		int Height { get; }
		DateTime ModifiedUtc { get; set; }
		string Title { get; set; }
		int Width { get; }
		string FileHash { get; set; }
		string Source { get; set; }
		string Extension { get; set; }
	}
}

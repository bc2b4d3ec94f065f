/*
 * Base for description parsers that pair an item's description text with one diagram image
 * attachment of type TAttachment. Callers feed values through CreateUpdateAttachment,
 * UpdateDescriptionText and SetImageSize, and each returns whether anything differed from the
 * stored state. The attachment is created on the first CreateUpdateAttachment call, and
 * HasAttachment and ModifiedUtc reflect whether it exists. Derived classes build the final value
 * in GenerateDescriptionValue and can wrap text with the prefix and postfix held in
 * _descriptionBody.
 */
using System;
using System.Text;
using NLog;

namespace AlraNex.Connect.Common.ApiConnector.Description
{
	public abstract class DescriptionParser<TAttachment> : IDescriptionParser
		where TAttachment : IAttachmentMarkup, new()
	{
		protected const string XPATH_IMG = "//img";
		protected const string HTML_TAG_SPAN = "<span>";
		protected const string HTML_TAG_PARAGRAPH = "<p>";

		protected DiagramDescriptionBody _descriptionBody;

		protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		#region Members

		public bool HasAttachment => Attachment != null;

		public string DescriptionText { get; protected set; }
		public string DiagramGuid { get; protected set; }
		protected int DiagramWidth { get; set; }
		protected int DiagramHeight { get; set; }

		public DateTime ModifiedUtc => Attachment?.ModifiedUtc ?? DateTime.MinValue;

		public TAttachment Attachment { get; protected set; }

		#endregion

		#region Constructors

		public DescriptionParser()
		{
			DescriptionText = string.Empty;
			DiagramGuid = string.Empty;
			Attachment = default;
			// Width and height start at -1, so the first SetImageSize with a real size reports a
			// change.
			DiagramHeight = -1;
			DiagramWidth = -1;
		}

		#endregion

		#region Public methods


		public abstract string GenerateDescriptionValue();

		public bool IsHashDifferent(string newHash)
		{
			// With no attachment any hash counts as different; otherwise the string comparison is
			// ordinal and case-sensitive.
			if (Attachment != null)
			{
				return !Attachment.FileHash.Equals(newHash);
			}

			return true;
		}

		/// <summary>
		///     Creates or Updates a DescriptionAttachment
		/// </summary>
		/// <param name="diagramGuid">The Ea Guid of the existing diagram</param>
		/// <param name="modifyUtcDate">the ModifiedDate</param>
		/// <param name="fileHash">the hash of the DiagramImage</param>
		/// <returns>True if change has taken place</returns>
		public bool CreateUpdateAttachment(string diagramGuid, DateTime modifyUtcDate, string fileHash, string title, string source, string extension)
		{
			if (Attachment == null)
			{
				Attachment = new TAttachment();
			}

			var changed = false;
			// DateTime.MinValue means no date was given and the stored date is kept; in this
			// method the date never sets the changed flag.
			if (modifyUtcDate != DateTime.MinValue)
			{
				Attachment.ModifiedUtc = modifyUtcDate;
			}

			// Guid, hash and extension compare ignoring case, title and source compare exactly:
			// title "Diagram" against a stored "diagram" reports a change, while extension ".PNG"
			// becomes "PNG" and matches a stored "png".
			Attachment.Guid = GetValueAndUpdateChangedFlag(Attachment.Guid, diagramGuid, true, ref changed);
			Attachment.FileHash = GetValueAndUpdateChangedFlag(Attachment.FileHash, fileHash, true, ref changed);
			Attachment.Title = GetValueAndUpdateChangedFlag(Attachment.Title, title, false, ref changed);
			Attachment.Source = GetValueAndUpdateChangedFlag(Attachment.Source, source, false, ref changed);
			Attachment.Extension = GetValueAndUpdateChangedFlag(Attachment.Extension, RemoveLeadingDotFromExtension(extension), true, ref changed);

			DiagramGuid = GetValueAndUpdateChangedFlag(DiagramGuid, diagramGuid, true, ref changed);
			return changed;

		}

		protected virtual void ValidatedModifiedDate(DateTime modifyUtcDate, ref bool changed)
		{
			Attachment.ModifiedUtc = GetValueAndUpdateChangedFlag(Attachment.ModifiedUtc, modifyUtcDate, ref changed);
		}

		public bool UpdateDescriptionText(string descriptionText)
		{
			var changed = false;
			DescriptionText = GetValueAndUpdateChangedFlag(DescriptionText, descriptionText, false, ref changed);
			return changed;
		}

		public virtual bool SetImageSize(int width, int height)
		{
			var changed = false;
			DiagramWidth = GetValueAndUpdateChangedFlag(DiagramWidth, width, ref changed);
			DiagramHeight = GetValueAndUpdateChangedFlag(DiagramHeight, height, ref changed);
			return changed;
		}

		#endregion

		#region Private methods

		private static T GetValueAndUpdateChangedFlag<T>(T oldValue, T currentValue, ref bool changed) where T : IEquatable<T>
		{
			// For value types such as int or DateTime the null test is always false, so only
			// inequality counts; old width -1 and new 800 sets changed. The flag is or-ed, so once
			// true it stays true.
			changed |= oldValue == null || !oldValue.Equals(currentValue);

			return currentValue;
		}

		private static string GetValueAndUpdateChangedFlag(string oldValue, string currentValue, bool ignoreCase, ref bool changed)
		{
			// A null old value always counts as a change, because ?. yields null and null != true,
			// even when the new value is also null.
			changed |= oldValue?.Equals(currentValue, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) != true;
			return currentValue;
		}

		protected string GetDiagramDescriptionBody(string descriptionText)
		{
			// The derived class must assign _descriptionBody before this runs; the result is
			// PreFix, then the text, then PostFix.
			var contentStore = new StringBuilder(_descriptionBody.PreFix);
			contentStore.Append(descriptionText);
			contentStore.Append(_descriptionBody.PostFix);
			return contentStore.ToString();
		}

		private string RemoveLeadingDotFromExtension(string extension)
		{
			// Only one leading dot is removed: ".png" becomes "png", "..png" becomes ".png", and
			// null or empty input is returned as is.
			if (string.IsNullOrEmpty(extension) || !extension.StartsWith("."))
			{
				return extension;
			}

			return extension.Remove(0, 1);
		}

		#endregion

		protected record DiagramDescriptionBody(string PreFix, string PostFix);
	}
}

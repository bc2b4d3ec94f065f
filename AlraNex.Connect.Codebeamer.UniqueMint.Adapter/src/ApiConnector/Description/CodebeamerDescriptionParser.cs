/*
 * Splits a description into free text and a trailing attachment markup, and joins them back
 * together. The constructor uses the markup's start offset to cut off the text, drops a trailing
 * separator, unwraps the body prefix and postfix and turns "--" into empty text.
 * GenerateDescriptionValue wraps any non-empty text, then appends the separator and the attachment
 * in its compact form.
 */
using AlraNex.Connect.Common.ApiConnector.Description;
using AlraNex.Connect.Common.Extensions;
using System.Text;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Description
{
	public class CodebeamerDescriptionParser : DescriptionParser<CodebeamerAttachmentMarkup>
	{
		/// <summary>
		/// The C# literal stands for two backslash characters; it is written between text and
		/// attachment and removed again when parsing.
		/// </summary>
		private const string RESET_HTML_NEWLINE = "\\\\";
		private const string EMPTY = "--";

		public CodebeamerDescriptionParser(string description)
		{
			_descriptionBody = new DiagramDescriptionBody("", "");
			if (string.IsNullOrEmpty(description))
			{
				return;
			}

			int index;
			Attachment = CodebeamerAttachmentMarkup.FromString(description, out index);
			if (Attachment == null)
			{
				DescriptionText = description.FromStringPool();
			}
			else
			{
				// Only the text in front of the markup is kept; anything after the markup is
				// dropped.
				DescriptionText = description.Substring(0, index);
				if (DescriptionText.EndsWith(RESET_HTML_NEWLINE))
				{
					DescriptionText = DescriptionText.Substring(0, DescriptionText.Length - RESET_HTML_NEWLINE.Length);
				}
				DiagramGuid = Attachment.Guid;
			}

			// The length check keeps the two Substring calls from going out of range when the text
			// is shorter than prefix plus postfix.
			if(DescriptionText.Length >= _descriptionBody.PreFix.Length + _descriptionBody.PostFix.Length
				&& DescriptionText.StartsWith(_descriptionBody.PreFix) && DescriptionText.EndsWith(_descriptionBody.PostFix))
			{
				DescriptionText = DescriptionText.Substring(_descriptionBody.PreFix.Length, DescriptionText.Length - _descriptionBody.PreFix.Length);
				DescriptionText = DescriptionText.Substring(0, DescriptionText.Length - _descriptionBody.PostFix.Length);
			}

			if(DescriptionText == EMPTY )
			{
				DescriptionText="";
			}
		}

		public override string GenerateDescriptionValue()
		{
			var generatedDescription = new StringBuilder();

			switch (DescriptionText)
			{
				// Empty text and "--" are appended as they are, without being wrapped in the
				// description body.
				case "":
				case EMPTY:
					generatedDescription.Append(DescriptionText);
					break;
				default:
					generatedDescription.Append(GetDiagramDescriptionBody(DescriptionText));
					break;

			}
			

			if (Attachment != null)
			{
				generatedDescription.Append(RESET_HTML_NEWLINE);
				generatedDescription.Append(Attachment.GetMarkupText());
			}

			return generatedDescription.ToString();
		}
	}
}

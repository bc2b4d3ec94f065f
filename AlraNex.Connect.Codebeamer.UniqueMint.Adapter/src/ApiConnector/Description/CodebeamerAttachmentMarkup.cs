/*
 * Finds attachment markup inside a description string, reads it into this object's properties and
 * writes it back as text. FromString looks first for the "[{EAAttachment" form, whose key='value'
 * pairs end at "}]" and are read by CreateFromString through GetValue. Only when that form is
 * absent does it look for the compact "[!" form ending at "!]", which CreateFormatMarkup splits
 * into guid, extension and hash. GetMarkupText always writes the compact form, so markup parsed
 * from the older form comes back out in the "[!" form.
 */
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector.Description;
using AlraNex.Connect.Common.Extensions;
using MelteBex.UniqueMint.Contracts.Extensions;
using System.Globalization;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Description
{
	public class CodebeamerAttachmentMarkup : AttachmentMarkupBase
	{
		/// <summary>
		/// position is the offset where the markup starts, so a caller can keep the text before it;
		/// it is -1 and the result is null when markup is null or empty or neither marker occurs.
		/// Example: "abc[!1234.png#ff!]" gives position 3 and length 16 - (3 + 2) = 11, so
		/// "1234.png#ff" is parsed.
		/// </summary>
		public static CodebeamerAttachmentMarkup FromString(string markup, out int position)
		{
			position = -1;
			CodebeamerAttachmentMarkup attachmentMarkupInfo = null;

			if (!string.IsNullOrEmpty(markup))
			{
				position = markup.IndexOf(EA_ATTACHMENT);
				if (position > -1)
				{
					int length = markup.IndexOf("}]", position) - (position + EA_ATTACHMENT.Length);
					attachmentMarkupInfo = new CodebeamerAttachmentMarkup();
					attachmentMarkupInfo.CreateFromString(markup.Substring(position + EA_ATTACHMENT.Length, length));
				}
				else
				{
					position = markup.IndexOf(ATTACHMENT_NEW);
					if (position > -1)
					{
						int length = markup.IndexOf("!]", position) - (position + ATTACHMENT_NEW.Length);
						attachmentMarkupInfo = new CodebeamerAttachmentMarkup();
						attachmentMarkupInfo.CreateFormatMarkup(markup.Substring(position + ATTACHMENT_NEW.Length, length));
					}
				}
			}

			return attachmentMarkupInfo;
		}

		public string GetMarkupText()
		{
			// Output shape is "[!<Guid>.<Extension>#<hash>!]"; Guid "ab", Extension "png" and hash
			// "ff" give "[!ab.png#ff!]", and with no hash the "#" sits directly before "!]".
			var markupBuilder = new System.Text.StringBuilder(ATTACHMENT_NEW);
			markupBuilder.Append(Guid);
			markupBuilder.AppendFormat(".{0}", Extension);
			markupBuilder.Append("#");
			// The hash is written whole when it has 32 characters or fewer, and cut to 32 when
			// it is longer.
			if (!string.IsNullOrEmpty(FileHash))
			{
				markupBuilder.Append(FileHash.Length > 32 ? FileHash.Substring(0, 32) : FileHash);
			}
			markupBuilder.Append("!]");
			return markupBuilder.ToString();
		}

		public const string EA_ATTACHMENT = "[{EAAttachment";
		public const string ATTACHMENT_NEW = "[!";

		/// <summary>
		/// Set only while parsing; GetMarkupText rebuilds the name from Guid and Extension rather
		/// than reading this.
		/// </summary>
		private string mGUIDWithExtension = string.Empty;
		private string GUIDWithExtension
		{
			get { return mGUIDWithExtension; }
			set { mGUIDWithExtension = value; }
		}

		/// <summary>
		/// Set to true only by CreateFormatMarkup, that is, for markup read from the "[!" form.
		/// </summary>
		bool isNewMarkup = false;
		public bool IsNewMarkup
		{
			get { return isNewMarkup; }
			set { isNewMarkup = value; }
		}

		/// <summary>
		/// Each key is read on its own, and a missing or empty value leaves the matching property
		/// as it was. For modified, the exact UTC pattern with a trailing Z is tried first, then
		/// the listed patterns read as local time and adjusted to UTC, and only then the ToDate
		/// extension.
		/// </summary>
		private void CreateFromString(string markup)
		{
			string guidValue = GetValue(markup, "guid=");
			if (!string.IsNullOrEmpty(guidValue))
			{
				Guid = guidValue;
			}

			string modifiedValue = GetValue(markup, "modified=");
			if (!string.IsNullOrEmpty(modifiedValue))
			{
				// the date format depends on the locale of the system
				DateTime modifiedUtc;
				if (DateTime.TryParseExact(modifiedValue, "yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture,
					DateTimeStyles.AdjustToUniversal, out modifiedUtc))
				{
					ModifiedUtc = modifiedUtc;
				}
				else if (DateTime.TryParseExact(modifiedValue, new[] { "yyyy-MM-dd", "dd-MM-yyyy", "dd:MM:yyyy", "dd.MM.yyyy dd:MM" },
					CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal, out modifiedUtc))
				{
					ModifiedUtc = modifiedUtc;
				}
				else
				{
					// obsolete method of interpreting date strings
					ModifiedUtc = modifiedValue.ToDate();
				}
			}

			string nameValue = GetValue(markup, "name=");
			if (!string.IsNullOrEmpty(nameValue))
			{
				GUIDWithExtension = nameValue;
			}

			string titleValue = GetValue(markup, "title=");
			if (!string.IsNullOrEmpty(titleValue))
			{
				Title = titleValue;
			}

			string md5Value = GetValue(markup, "md5Hash=");
			if (!string.IsNullOrEmpty(md5Value))
			{
				// Any "SHA512:" text is removed from the value, so FileHash holds only the hash
				// characters.
				FileHash = md5Value.Replace("SHA512:", "");
			}

			string extensionValue = GetValue(markup, "extension=");
			if (!string.IsNullOrEmpty(extensionValue))
			{
				Extension = extensionValue;
			}
		}

		/// <summary>
		/// Example "ab12.png#ff": FileHash "ff", Extension "png" (from the last dot, leading dot
		/// removed) and Guid "ab12" (text before the first dot). Without a "#" nothing but
		/// IsNewMarkup is set.
		/// </summary>
		private void CreateFormatMarkup(string markup)
		{
			// format: Guid.[extension]#sha512Hash
			IsNewMarkup = true;
			if (markup.Contains("#"))
			{
				var split = markup.Split("#");
				FileHash = split[1];
				GUIDWithExtension = split[0];
				var attachExtension = Path.GetExtension(GUIDWithExtension);
				if (!string.IsNullOrEmpty(attachExtension) && attachExtension.Length > 0)
				{
					Extension = attachExtension.Remove(0, 1);
				}
				Guid = GUIDWithExtension.Substring(0, GUIDWithExtension.IndexOf("."));
			}
		}

		/// <summary>
		/// Takes the first occurrence of key, skips one more character for the opening quote and
		/// reads up to the next "'". Example: in "guid='x1' name='a.png'" with key "guid=",
		/// startPos becomes 0 + 5 + 1 = 6 and endPos 8, giving "x1". It returns null when the key
		/// or a closing quote is missing.
		/// </summary>
		private static string GetValue(string input, string key)
		{
			int startPos = input.IndexOf(key);
			if (startPos > -1)
			{
				// ' plus 1 for the ' char
				startPos += key.Length + 1;
				int endPos = input.IndexOf("'", startPos);
				if (endPos < 0)
				{
					endPos = input.IndexOf("'}", startPos); // new .openapi attachment structure
				}
				if (endPos > -1)
				{
					int length = endPos - startPos;
					return input.Substring(startPos, length);
				}
			}
			return null;
		}
	}
}

/*
 * Reads and writes an img element for an attachment. The constructor takes title, src and style
 * from an existing node and strips the workitemimg: prefix from src. GetHtmlNode builds a new node
 * that puts the prefix back, so a parsed source round-trips.
 */
using HtmlAgilityPack;

namespace AlraNex.Connect.Common.ApiConnector.Description
{
	public abstract class ImageHtmlMarkup : AttachmentMarkupBase
	{
		public const string IMG = "<img>";
		protected const string TITLE = "title";
		protected const string SRC = "src";
		protected const string STYLE = "style";
		private const string WebImagePathPrefix = "workitemimg:";

		private string _style = string.Empty;

		protected ImageHtmlMarkup() { }

		public ImageHtmlMarkup(HtmlNode htmlNode)
		{
			if (htmlNode.Attributes.Contains(TITLE))
			{
				Title = htmlNode.Attributes[TITLE].Value ?? string.Empty;
			}

			if (htmlNode.Attributes.Contains(SRC))
			{
				// Replace removes the prefix wherever it occurs; src "workitemimg:a/b.png" gives
				// Source "a/b.png" and, after the dot is dropped, Extension "png".
				Source = htmlNode.Attributes[SRC].Value?.Replace(WebImagePathPrefix, "") ?? string.Empty;
				Extension = System.IO.Path.GetExtension(Source);

				if (Extension.StartsWith("."))
				{
					Extension = Extension.Substring(1);
				}
			}

			if (htmlNode.Attributes.Contains(STYLE))
			{
				Style = htmlNode.Attributes[STYLE].Value ?? string.Empty;
			}
		}

		public string Style
		{
			get => _style;
			set => _style = value;
		}

		public HtmlNode GetHtmlNode(int width, int height)
		{
			// A 800 by 600 image gives the style "width:800px;height:600px".
			string style = $"width:{width}px;height:{height}px";

			return GetHtmlNode(style);
		}

		public virtual HtmlNode GetHtmlNode(string style = "")
		{
			var retVal = HtmlNode.CreateNode(IMG);
			retVal.Attributes.Add(TITLE, Title);
			retVal.Attributes.Add(SRC, WebImagePathPrefix + Source);
			// An empty style argument falls back to the stored Style.
			retVal.Attributes.Add(STYLE, string.IsNullOrEmpty(style) ? Style : style);
			return retVal;
		}
	}
}

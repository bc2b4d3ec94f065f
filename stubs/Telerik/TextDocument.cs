// Stand-in for Telerik UI for WPF's syntax editor text model (not served): a document holding the text, read from its
// current snapshot, telling of each change. Only the members the project calls.
using System;

namespace Telerik.Windows.SyntaxEditor.Core.Text
{
    /// <summary>The text an editor shows.</summary>
    public class TextDocument
    {
        public TextDocument()
            : this(string.Empty)
        {
        }

        public TextDocument(string text) => CurrentSnapshot = new TextSnapshot(text);

        public event EventHandler<TextContentChangedEventArgs> TextContentChanged;

        public TextSnapshot CurrentSnapshot { get; }
    }

    /// <summary>The text of a document at one moment.</summary>
    public class TextSnapshot
    {
        private readonly string _text;

        public TextSnapshot(string text) => _text = text;

        public string GetText() => _text;
    }

    /// <summary>Tells of a change to a document's text.</summary>
    public class TextContentChangedEventArgs : EventArgs
    {
    }
}

// Stand-in for Telerik UI for WPF (not served): the licence registration, the password box and the syntax editor with
// its tagger registry. Only the members the project calls; the controls draw nothing of their own.
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Controls.SyntaxEditor.Taggers;
using Telerik.Windows.SyntaxEditor.Core.Tagging;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Licensing
{
    /// <summary>Registers the Telerik licence key; the stand-in's controls have no licence banner, so it keeps nothing.</summary>
    public static class TelerikLicensing
    {
        public static void Register(string licenseKey)
        {
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>A box for a secret, read and set as plain text.</summary>
    public class RadPasswordBox : Control
    {
        public string Password { get; set; }

        public void Clear() => Password = string.Empty;
    }

    /// <summary>A text editor whose highlighting and folding come from registered taggers.</summary>
    public class RadSyntaxEditor : Control
    {
        public TaggersRegistry TaggersRegistry { get; } = new();
    }
}

namespace Telerik.Windows.Controls.SyntaxEditor.Taggers
{
    /// <summary>The taggers of one editor.</summary>
    public class TaggersRegistry
    {
        private readonly List<object> _taggers = new();

        public void RegisterTagger<T>(ITagger<T> tagger) where T : ITag => _taggers.Add(tagger);
    }

    /// <summary>Classifies the XML of an editor for highlighting.</summary>
    public class XmlTagger(RadSyntaxEditor editor) : ITagger<ClassificationTag>;

    /// <summary>Finds the foldable XML elements of an editor.</summary>
    public class XmlFoldingTagger(RadSyntaxEditor editor) : ITagger<FoldingRegionTag>;
}

namespace Telerik.Windows.SyntaxEditor.Core.Tagging
{
    public interface ITag;

    /// <summary>Gives tags of type T for the text of an editor.</summary>
    public interface ITagger<T> where T : ITag;

    public class ClassificationTag : ITag;

    public class FoldingRegionTag : ITag;
}

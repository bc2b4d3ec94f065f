using System.Collections.Generic;
using System.Linq;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converters;

namespace MelteBex.UniqueMint.Converter.MyUmlAndEa.Conversion;

/// <summary>
/// One EA row being converted to UML: the row, the reader it comes from, and the elements it converts to.
/// </summary>
public class ToUmlConversionData
{
    public ToUmlConversionData(IModelReader reader, IIntermediateObject source, ConverterOptions options)
    {
        Reader = reader;
        Source = source;
        Options = options;
        YieldReturnElements = Enumerable.Empty<IIntermediateElement>();
    }

    public IModelReader Reader { get; }

    public IIntermediateObject Source { get; }

    public ConverterOptions Options { get; }

    /// <summary>What the row converts to: objects and references.</summary>
    public IEnumerable<IIntermediateElement> YieldReturnElements { get; set; }
}

/// <summary>
/// One UML object being converted to an EA row: the object and the column values of the row (<see cref="New"/>).
/// </summary>
public class ToEaDBConversionData
{
    public ToEaDBConversionData(IIntermediateObject origin, ConverterOptions options)
    {
        Origin = origin;
        Options = options;
    }

    public IIntermediateObject Origin { get; }

    public ConverterOptions Options { get; }

    public EaDbRow New { get; } = new EaDbRow();
}

/// <summary>The column values of an EA row by column name; a column never set reads as null.</summary>
public class EaDbRow
{
    private readonly Dictionary<string, string> _columns = new();

    public IEnumerable<KeyValuePair<string, string>> Columns => _columns;

    public string GetProperty(string column) => _columns.TryGetValue(column, out var value) ? value : null;

    public void SetProperty(string column, string value) => _columns[column] = value;
}

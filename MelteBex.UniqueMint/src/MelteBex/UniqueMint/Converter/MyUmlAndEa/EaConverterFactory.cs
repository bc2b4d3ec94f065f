using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint.Converter.MyUmlAndEa;

/// <summary>
/// The converters between EA rows and UML objects.
/// </summary>
public static class EaConverterFactory
{
    public static EaDbToUmlConverter EaDbToUml(IModelReader eaDbReader) => new EaDbToUmlConverter(eaDbReader);

    public static IModelReader UmlToEaDb(IModelReader umlReader) => new UmlToEaDbConverter(umlReader);
}

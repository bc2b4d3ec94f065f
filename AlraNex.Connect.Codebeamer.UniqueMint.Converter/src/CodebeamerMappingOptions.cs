using AlraNex.Connect.Common.Mapping;

/// <summary>
/// Maps the CB attributes to UnqiueMint attributes and back.
/// </summary>
internal class CodebeamerMappingOptions : MappingOptions
{
    /// <summary>
    /// Fixed strings identify tracker types, ids and converted elements within the shared mapping.
    /// </summary>
    public CodebeamerMappingOptions(string mappingString)
        : base(mappingString, "CB", "CbType", "cb_id", "CreatedByCodeBeamerConversion", "FieldReference_")
    {

    }
}

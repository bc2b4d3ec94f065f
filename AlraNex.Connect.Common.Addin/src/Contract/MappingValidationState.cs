namespace AlraNex.Connect.Common.Addin.Contract;

/// <summary>
/// Specifies the possible outcomes of package mapping validation.
/// </summary>
public enum MappingValidationState
{   
    /// <summary>
    /// Valid package mapping.
    /// </summary>
    Valid,

    /// <summary>
    /// invalid package mapping.
    /// </summary>
    Invalid,

    /// <summary>
    /// Invalid package mapping, this is an error because it seems as if the structure is missing at all.
    /// </summary>
    Error
}

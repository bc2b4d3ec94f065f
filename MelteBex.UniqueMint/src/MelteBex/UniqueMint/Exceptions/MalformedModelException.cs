using System;

namespace MelteBex.UniqueMint.Exceptions;

/// <summary>
/// A model breaks a rule of the intermediate model (e.g. two identities for one element).
/// </summary>
public class MalformedModelException : Exception
{
    public MalformedModelException(string message)
        : base(message)
    {
    }
}

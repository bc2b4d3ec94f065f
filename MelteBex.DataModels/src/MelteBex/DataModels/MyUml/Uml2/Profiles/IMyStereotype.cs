using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.DataModels.MyUml.Uml2.Profiles;

/// <summary>
/// A stereotype applied to an element: the stereotype object of its profile.
/// </summary>
public interface IMyStereotype
{
    Identifier Identifier { get; }

    /// <summary>"Profile::Stereotype".</summary>
    string QualifiedName { get; }
}

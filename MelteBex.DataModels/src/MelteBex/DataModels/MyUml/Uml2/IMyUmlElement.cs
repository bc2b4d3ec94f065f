using System;
using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.DataModels.MyUml.Uml2;

/// <summary>
/// Any UML element of a facade: its owner, what it owns and its tagged values.
/// </summary>
public interface IMyUmlElement : IModelObject
{
    /// <summary>The owning element (reference group "Owner"), or null for a root; setting it moves the element.</summary>
    IMyUmlElement Owner { get; set; }

    /// <summary>The elements whose owner this element is.</summary>
    IEnumerable<IMyUmlElement> OwnedElements { get; }

    IEnumerable<IMyTaggedValue> GetTaggedValueByName(string name);

    bool HasTaggedValue(string name);

    /// <summary>True when one of the element's stereotypes has this qualified name ("Profile::Stereotype").</summary>
    bool HasStereotype(string qualifiedName, StringComparison comparison = StringComparison.Ordinal);

    void RemoveTaggedValue(string name);

    void AddOrUpdateTaggedValue(string name, string value);
}

/// <summary>
/// One tagged value of an element.
/// </summary>
public interface IMyTaggedValue
{
    string Name { get; }

    string Value { get; }
}

using System.Collections.Generic;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint;

/// <summary>
/// The UML profiles a repository knows, each a model of its own (profile object owning its stereotypes), by profile name.
/// </summary>
public sealed class UmlProfileStore
{
    private readonly Dictionary<string, IModelView> _profiles = new();

    public IEnumerable<IModelView> Profiles => _profiles.Values;

    public IModelView GetProfile(string name) => _profiles.TryGetValue(name, out var profile) ? profile : null;

    /// <summary>Adds the profile or replaces the one of the same name.</summary>
    public void Add(string name, IModelView profile) => _profiles[name] = profile;
}

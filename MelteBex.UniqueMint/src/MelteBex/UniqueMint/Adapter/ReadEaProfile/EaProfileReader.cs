/*
 * Collects profile names with their stereotype names from a model's qualified stereotypes and from
 * MDG technology XML into one shared dictionary. LoadProfilesIntoStoreAsync then builds one
 * repository per collected profile, so the Add methods must run before it. Each profile becomes a
 * profile object owning one stereotype object per name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Converter.MyUmlAndEa;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.ModelViews;

namespace MelteBex.UniqueMint.Adapter.ReadEaProfile;

/// <summary>
/// Collects UML profiles (their stereotypes) from the stereotypes a model applies and from MDG technology XML, and loads them into
/// a <see cref="UmlProfileStore"/>: one model per profile, the profile object owning its stereotype objects.
/// </summary>
public class EaProfileReader
{
    private readonly UmlProfileStore _store;
    /// <summary>
    /// Profile name to stereotype names, compared ordinally. The sorted set drops duplicates and
    /// keeps names in order.
    /// </summary>
    private readonly Dictionary<string, SortedSet<string>> _profiles = new(StringComparer.Ordinal);

    public EaProfileReader(UmlProfileStore store)
    {
        _store = store;
    }

    /// <summary>The profiles the model's rows name in their qualified stereotypes ("Profile::Stereotype").</summary>
    public Task AddEAInternalProfilesAsync(EaDbReader source)
    {
        foreach (var row in source.ModelStore.State.Objects.Values)
        {
            foreach (var stereotype in EaDbToUmlConverter.GetStereotypes(row).Where(s => s.Contains("::")))
            {
                // LastIndexOf splits "A::B::C" into profile "A::B" and stereotype "C".
                var separator = stereotype.LastIndexOf("::", StringComparison.Ordinal);
                Add(stereotype.Substring(0, separator), stereotype.Substring(separator + 2));
            }
        }

        // All work is done synchronously before the completed task is returned.
        return Task.CompletedTask;
    }

    /// <summary>The stereotypes of each UMLProfile of an MDG technology (profile name from its Documentation element).</summary>
    public void AddMdgTechnology(string mdgXml)
    {
        foreach (var profile in XDocument.Parse(mdgXml).Descendants("UMLProfile"))
        {
            // A profile without a Documentation element or name attribute gets a null name, so Add
            // drops its stereotypes.
            var name = (string)profile.Element("Documentation")?.Attribute("name");
            foreach (var stereotype in profile.Descendants("Stereotype"))
            {
                Add(name, (string)stereotype.Attribute("name"));
            }
        }
    }

    public Task LoadProfilesIntoStoreAsync()
    {
        foreach (var profile in _profiles)
        {
            var repository = new IntermediateRepository(profile.Key);
            var view = new StaticView(repository, null, repository.EmptyModel);
            // The profile's identifier comes from its name, so the stereotypes below can name it
            // as their owner.
            var profileId = StereotypeObject.IdentifierOf(profile.Key);
            var profileObject = new IntermediateObjectBuilder(profileId).ConvertToMyUmlInstanceOf(AllUmlTypes.Profile);
            profileObject.AddOrUpdateProperty("Name", "MyUml", profile.Key);
            view.AddObject(profileObject.ToIntermediateObject());
            foreach (var stereotype in profile.Value)
            {
                // Stereotypes are created from their qualified name "Profile::Stereotype".
                var stereotypeObject = StereotypeObject.Create(profile.Key + "::" + stereotype).ToIntermediateObject();
                view.AddObject(stereotypeObject);
                view.SetOwner(stereotypeObject.Identifier, profileId);
            }

            _store.Add(profile.Key, view);
        }

        return Task.CompletedTask;
    }

    private void Add(string profile, string stereotype)
    {
        // Empty or null names are ignored.
        if (string.IsNullOrEmpty(profile) || string.IsNullOrEmpty(stereotype))
        {
            return;
        }

        if (!_profiles.TryGetValue(profile, out var stereotypes))
        {
            _profiles[profile] = stereotypes = new SortedSet<string>(StringComparer.Ordinal);
        }

        stereotypes.Add(stereotype);
    }
}

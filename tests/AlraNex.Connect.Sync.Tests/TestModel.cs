using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>Builds small models in a view: objects with a UML type, a name, info tags and an owner.</summary>
internal static class TestModel
{
    public static IIntermediateObject Add(IModelView view, string id, string umlType, string name, Identifier owner = null, params (string Key, string Value)[] infoTags)
    {
        var builder = new IntermediateObjectBuilder(id);
        builder.MetaInfo.AddOrUpdateInfoTag("UmlType", umlType);
        foreach (var (key, value) in infoTags)
        {
            builder.MetaInfo.AddOrUpdateInfoTag(key, value);
        }

        builder.AddOrUpdateProperty("Name", "MyUml", name);
        var intermediateObject = builder.ToIntermediateObject();
        view.AddObject(intermediateObject);
        if (owner != null)
        {
            view.SetOwner(id, owner);
        }

        return intermediateObject;
    }
}

using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace MelteBex.Components.Codebeamer.OpenApi.ManualConstants;

/// <summary>
/// The fields of a tracker, found by id or name. Built-in fields carry the name of the tracker item property they fill
/// (<see cref="AbstractField.TrackerItemField"/>); the hardcoded names are those properties as the connector names them.
/// </summary>
public class TrackerFieldsParser
{
    private static readonly Dictionary<string, int> _hardcodedNameToId = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Id"] = 0, ["Priority"] = 2, ["Name"] = 3, ["AssignedTo"] = 5, ["Status"] = 7, ["Subjects"] = 17, ["Teams"] = 21,
        ["Description"] = 80,
    };

    public TrackerFieldsParser(IEnumerable<AbstractField> fields = null)
    {
        TrackerFields = fields?.ToList() ?? new List<AbstractField>();
    }

    public List<AbstractField> TrackerFields { get; }

    /// <summary>
    /// The field id of a hardcoded name as text; other names are returned unchanged.
    /// </summary>
    public static string FieldHardcodedNameToId(string name)
        => name != null && _hardcodedNameToId.TryGetValue(name, out var id) ? id.ToString() : name;

    /// <summary>
    /// The hardcoded name of a field id, or null when the id has none.
    /// </summary>
    public static string FieldIdToHardcodedName(int fieldId)
        => _hardcodedNameToId.FirstOrDefault(p => p.Value == fieldId).Key;

    public AbstractField GetField(int fieldId) => TrackerFields.FirstOrDefault(f => f.Id == fieldId);

    public AbstractField GetField(string name) => TrackerFields.FirstOrDefault(f => f.Name == name);

    /// <summary>
    /// Custom fields fill no tracker item property; their values travel in the item's custom fields.
    /// </summary>
    public bool IsCustomProperty(AbstractField field) => string.IsNullOrEmpty(field.TrackerItemField);

    /// <summary>
    /// The id of a hardcoded name, else of the field with that name; -1 when there is none.
    /// </summary>
    public int FieldNameToId(string name)
        => _hardcodedNameToId.TryGetValue(name, out var id) ? id : GetField(name)?.Id ?? -1;
}

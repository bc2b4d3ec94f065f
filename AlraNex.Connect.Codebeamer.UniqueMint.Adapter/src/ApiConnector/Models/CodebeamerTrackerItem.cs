/*
 * Wraps a Codebeamer OpenAPI TrackerItem as a generic item with int ids. The public constructor
 * copies the tracker item into this object: ids, key, parent and child ids, users, state, and a
 * set of named field values. Field values come from standard properties and, through reflection on
 * the OpenAPI model types, from custom fields. Tracker item references found in fields become
 * relations instead of values. ItemType must be assigned before any AddFieldValue call, because
 * unknown fields are added to that shared item type. Later, CreateIntermediateObjectBuilder turns
 * the stored field values into properties and meta tags, and SetItemIdValues links relation ends
 * to loaded items by key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Description;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Extensions;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;
using NLog;
using IItem = AlraNex.Connect.Common.ApiConnector.Contracts.IItem<int>;
using IItemApi = AlraNex.Connect.Common.ApiConnector.Contracts.IItemApi<int>;
using IItemFieldValue = AlraNex.Connect.Common.ApiConnector.Contracts.IItemFieldValue<int>;
using IItemRelation = AlraNex.Connect.Common.ApiConnector.Contracts.IItemRelation<int>;
using IItemType = AlraNex.Connect.Common.ApiConnector.Contracts.IItemType<int>;
using IUser = AlraNex.Connect.Common.ApiConnector.Contracts.IUser<string>;
using IUserByInt = AlraNex.Connect.Common.ApiConnector.Contracts.IUser<int>;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models
{
    [DebuggerDisplay("Id: {Id}, Key: {Key}, Identifier: {Identifier.Id}")]
    public class CodebeamerTrackerItem : ItemBase<int>, IIntermediateObjectItem
    {
        internal const int EmptyParent = -1; // 0 is a valid value, so we take -1
        /// <summary>
        /// Assembly of the OpenAPI field value classes; GetProperty looks model types up in it by
        /// name.
        /// </summary>
        private readonly Assembly codebeamerOpenApiAssembly = typeof(AbstractFieldValue).Assembly;
        /// <summary>
        /// Per-instance reflection cache keyed by type name plus property name, for example
        /// "TextFieldValue" + "Value". Lookups that find no property are cached as null too.
        /// </summary>
        private readonly Dictionary<string, PropertyInfo> _propertyInfoCache = new Dictionary<string, PropertyInfo>();

        public static string EMPTY_TEXT_VALUE = "--";        

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private string _sortValue;
        private string _key;
        /// <summary>
        /// Used to map field names to ids and to register the description parser under this item's
        /// Id.
        /// </summary>
        private CodebeamerOpenApiConnector _connector;

        /// <summary>
        /// The tracker id falls back to the connector's RootId when the item carries no tracker
        /// reference. All field values and relations are built during construction.
        /// </summary>
        public CodebeamerTrackerItem(TrackerItem trackerItem, CodebeamerOpenApiConnector apiConnector, IItemType itemType, int? streamId = null)
            : this(trackerItem.Tracker?.Id ?? apiConnector.RootId, apiConnector.BaseUri, apiConnector)
        {
            PopulateFromCodebeamerTrackerItem(trackerItem, itemType);
        }

        /// <summary>
        /// _rootId holds the tracker id, so TrackerId and GetApiUri compare item ids against it.
        /// </summary>
        protected CodebeamerTrackerItem(int trackerId, string baseUrl, CodebeamerOpenApiConnector apiConnector)
            : base(trackerId, baseUrl)
        {
            _rootId = trackerId;
            _connector = apiConnector;
            ChildIdList = new List<int>();
            ApiType = "TrackerItem".FromStringPool();            
        }

        public sealed override string ApiType { get; }
        public override string Key => _key;
        public sealed override string Name
        {
            // Empty when no value is stored under this key or the value is not a string.
            get => _itemFieldValues.TryGetValue("name", out IItemFieldValue value) ? (value.Value as string ?? string.Empty) : string.Empty;
        }

        public string Title
        {
            get => _itemFieldValues.TryGetValue("title", out IItemFieldValue value) ? (value.Value as string ?? string.Empty) : string.Empty;
        }


        public override string SortValue => _sortValue;
        public ItemState State { get; set; }
        public IUser LockedBy { get; set; }
        public bool IsLocked { get; set; }
        public int TrackerId => _rootId;
        public int? ParentId { get; set; }
        public int? MasterParentId { get; set; }
        public int StateId { get; set; }
        public List<int> ChildIdList { get; }

        public override IntermediateObjectBuilder CreateIntermediateObjectBuilder(Identifier overrideIdentifier = null)
        {
            // Refreshes _identifier and _originatesFromEa from the stored ea_guid field, so the
            // meta info below uses current values.
            UpdateIdentifier();

            var id = Id.ToInvariantString().FromStringPool();
            // An override identifier is used only when its Id is non-empty; otherwise the
            // refreshed own identifier is used.
            var identifier = string.IsNullOrEmpty(overrideIdentifier?.Id) ? _identifier : overrideIdentifier;
            var ioBuilder = new IntermediateObjectBuilder(identifier);

            ioBuilder.MetaInfo.AddOrUpdateInfoTag("Id", id);
            ioBuilder.MetaInfo.AddOrUpdateInfoTag("CbType", ApiType);
            ioBuilder.MetaInfo.AddOrUpdateInfoTag("cb_id", this.Key);
            ioBuilder.MetaInfo.AddOrUpdateInfoTag("ea_guid", identifier.Id);
            ioBuilder.MetaInfo.SetOriginatesFromEa(_originatesFromEa);

            if (_itemFieldValues.TryGetValue("Ordinal", out IItemFieldValue ordinalFiledValue))
            {
                ioBuilder.AddOrUpdateTag("Ordinal", ordinalFiledValue.Value as string);
            }

            AddOrUpdatePropertyNotNull(ioBuilder, "Type", ApiType);
            AddOrUpdatePropertyNotNull(ioBuilder, "Id", id);
            AddOrUpdatePropertyNotNull(ioBuilder, "TypeName", ItemType.Key);
            AddOrUpdatePropertyNotNull(ioBuilder, "Uri", Uri);

            
            foreach (var fieldValue in FieldValues.Where(m=>m.Name != "ea_guid")) // do not parse ea_guid, we have converted it to identifier already
            {
                // The type comes from the item type field, which AddFieldValue may have created
                // from the generic argument when the item type did not know the field.
                var itemType = fieldValue.ItemTypeField.FieldType;
                switch (itemType)
                {
                    case FieldDataTypes.Lookup:
                    case FieldDataTypes.String:
                        AddOrUpdatePropertyNotNull(ioBuilder, fieldValue.Name, fieldValue.Value as string);
                        break;
                    // Non-int values in an Integer field produce no property.
                    case FieldDataTypes.Integer:
                        if (fieldValue.Value is int value)
                        {
                            var userString = value;
                            AddOrUpdatePropertyNotNull(ioBuilder, fieldValue.Name, userString);
                        }
                        break;
                    case FieldDataTypes.DateTime:
                        // Goes through the DateTime overload, which drops milliseconds before
                        // formatting.
                        if (fieldValue.Value is DateTime dateTimeValue)
                        {
                            AddOrUpdatePropertyNotNull(ioBuilder, fieldValue.Name, dateTimeValue);
                        }
                        break;
                    case FieldDataTypes.User:
                        // User values are written in their invariant string form, or as an empty
                        // string when null.
                        AddOrUpdatePropertyNotNull(ioBuilder, fieldValue.Name, fieldValue.Value?.ToInvariantString());
                        break;
                    case FieldDataTypes.Text:
                        AddOrUpdatePropertyNotNull(ioBuilder, fieldValue.Name, fieldValue.Value as string);
                        break;
                    default:
                        // Any other field type produces no property, only an info log entry.
                        Logger.Info($"Field type {fieldValue.ItemTypeField.FieldType} is not handled, Field {fieldValue.Name} " +
                                    $"({fieldValue.ItemTypeField.Id} - {fieldValue.ItemTypeField.Name}");
                        break;
                }
            }

            return ioBuilder;
        }

        /// <summary>
        /// Call after all items are loaded. Relation keys have the GetApiUri form, such as
        /// "/item/42". Keys missing from the dictionary leave that end of the relation unchanged.
        /// </summary>
        public void SetItemIdValues(IItem tracker, IImmutableDictionary<string, IItem> itemsByKey)
        {
            foreach (var itemRelation in Relations)
            {
                if (itemsByKey.TryGetValue(itemRelation.SourceKey, out var source))
                {
                    itemRelation.Source = source;
                }

                if (itemsByKey.TryGetValue(itemRelation.TargetKey, out var target))
                {
                    itemRelation.Target = target;
                }
            }
        }

        private void PopulateFromCodebeamerTrackerItem(TrackerItem trackerItem, IItemType itemType)
        {
            // Only a TextFieldValue named "branchedFromId" whose text parses as an int sets
            // MasterParentId; otherwise it stays null.
            var branchedFromFieldValue = trackerItem?.CustomFields?.FirstOrDefault(f => "branchedFromId".Equals( f.Name));
            var masterParent = branchedFromFieldValue as TextFieldValue;
            if (masterParent != null && int.TryParse(masterParent.Value, out var branchedFromId))
            {
                MasterParentId = branchedFromId;
            }
            // Example: a branchedFromId of 500 gives Id 500. Without it, CommonItemId is used, or
            // Id when CommonItemId is 0.
            var itemId = GetItemId(MasterParentId, trackerItem);
            var parentId = trackerItem.Parent == null ? (int?)null : GetItemId(trackerItem.Parent);
            Id = itemId;
            // The key is built from the chosen Id, while Uri below always uses the item's own
            // Codebeamer id, so the two can differ for branched items.
            _key = GetApiUri(Id);
            Uri = $"/item/{trackerItem.Id}".FromStringPool();
            // An item without a parent is treated as a child of its tracker.
            if (parentId != null)
            {
                ParentId = parentId.Value;
            }
            else
            {
                ParentId = TrackerId;
            }
            ChildIdList.Clear();
            // Child ids use the same CommonItemId rule as references; a null child list leaves the
            // list empty.
            ChildIdList
                .AddRange(trackerItem?.Children?.Select(r => GetItemId(r)) ?? Array.Empty<int>());
            Description = (trackerItem.Description ?? string.Empty).FromStringPool();
            CreatedOn = trackerItem.CreatedAt;
            ModifiedOn = trackerItem.ModifiedAt;

            // Missing users map to the shared empty user rather than null.
            CreatedBy = trackerItem.CreatedBy == null
                ? CodebeamerUserManager.EmptyUser
                : CodebeamerUserManager.GetOrAddUser(trackerItem.CreatedBy);

            ModifiedBy = trackerItem.ModifiedBy == null
                ? CodebeamerUserManager.EmptyUser
                : CodebeamerUserManager.GetOrAddUser(trackerItem.ModifiedBy);

            // A status that is not a ChoiceOptionReference gives state id 0.
            StateId = GetItemStateId(trackerItem.Status as ChoiceOptionReference);
            _sortValue = trackerItem.Ordinal.ToInvariantString().FromStringPool();
            // Must be set before the AddFieldValue calls below, which read and extend ItemType.
            ItemType = itemType;

            var descriptionParser = new CodebeamerDescriptionParser(trackerItem.Description);
            // when a description can be parsed, we save the parser so we can use it later.
            // the parser itself does not contain any information.
            // It serves e.g. to indicate to the CodebeamerOpenApiConnector that it must reparse the targets.
            // It might additionally be used to transform the status from a descriptionParser.
            string descriptionText = descriptionParser.DescriptionText;
            // Registered under the chosen Id, which may be a master or common id rather than the
            // item's own id.
            _connector.AddDescriptionParsersByExternalId(Id, descriptionParser); // . Id (not ApiId!)

            // Determine Ea_Id from CustomFields
            var eaGuid = GetEaGuid(trackerItem);
            if (eaGuid != null)
            {
                // Stored so that UpdateIdentifier can build the identifier from it.
                AddFieldValue("ea_guid", eaGuid);
            }

            AddFieldValue("Name", trackerItem.Name);
            AddFieldValue("StoryPoints", trackerItem.StoryPoints);
            AddFieldValue("Description", descriptionText);
            AddFieldValue("DescriptionFormat", trackerItem.DescriptionFormat.ToString());
            AddFieldValue("Submitter", trackerItem.CreatedBy?.Name);
            AddFieldValue("SubmittedAt", trackerItem.CreatedAt);
            // Multiple assignees are joined by commas; no assignee list gives an empty string.
            AddFieldValue("AssignedTo", trackerItem.AssignedTo == null ? "" : string.Join(",", trackerItem.AssignedTo.Select(m => m.Name)));
            AddFieldValue("AssignedAt", trackerItem.AssignedAt);
            AddFieldValue("ClosedAt", trackerItem.ClosedAt);
            AddFieldValue("ModifiedAt", trackerItem.ModifiedAt);
            AddFieldValue("Modifier", trackerItem.ModifiedBy?.Name);
            AddFieldValue("Type", ApiType);
            AddFieldValue("TypeName", ItemType.Key);
            AddFieldValue("Version", trackerItem.Version);
            AddFieldValue("Ordinal", trackerItem.Ordinal.ToInvariantString());
            // Custom fields are stored under their numeric field id as name, so they do not
            // overwrite the named standard fields above.
            ParseCustomFields(trackerItem);

            // special mapping
            var categoryIds = trackerItem.Categories == null ? "" : string.Join(",", trackerItem.Categories.OfType<ChoiceOptionReference>().Select(GetChoiceValue));
            AddFieldValue("Categories", categoryIds);
            AddFieldValue("Status", GetChoiceValue(trackerItem.Status as ChoiceOptionReference));
            AddFieldValue("Priority", GetChoiceValue(trackerItem.Priority as ChoiceOptionReference));
            AddFieldValue("ReleaseMethod", GetChoiceValue(trackerItem.ReleaseMethod as ChoiceOptionReference));
            AddFieldValue("Versions", trackerItem.Versions == null ? "" : string.Join(",", trackerItem.Versions.Select(m=>m.Name)));
            // These lists only add relations for tracker item references; no field value is stored
            // for them.
            ProcessReferences("Severities", trackerItem.Severities);
            ProcessReferences("Resolutions", trackerItem.Resolutions);
            ProcessReferences("Platforms", trackerItem.Platforms);
            ProcessReferences("Subjects", trackerItem.Subjects);
            ProcessReferences("Teams", trackerItem.Teams);
            ProcessReferences("Areas", trackerItem.Areas);
        }

        /// <summary>
        /// Each call replaces any value already stored under the same final field name.
        /// </summary>
        public void AddFieldValue<T>(string name, T value, bool isCustomField = false)
        {
            var id = _connector.FieldNameToId(name);
            var fieldName = name.FromStringPool();
            // The field is looked up by id first, then by name. Only when both fail is a new field
            // added, typed from T's runtime name. A nullable such as DateTime? has the name
            // "Nullable`1" and falls to the default case.
            if (!ItemType.TryGetFieldById(id, out var fieldType) && !ItemType.TryGetFieldByName(name, out fieldType))
            {
                fieldType = new ItemField<int>() { Name = fieldName };
                switch (typeof(T).Name)
                {
                    case "String":
                        fieldType.FieldType = FieldDataTypes.String;
                        break;
                    case "Int32":
                        fieldType.FieldType = FieldDataTypes.Integer;
                        break;
                    case "DateTime":
                        fieldType.FieldType = FieldDataTypes.DateTime;
                        break;
                    default:
                        break;
                }
                // Added to the shared item type, so later items of the same type find it by name.
                ItemType.AddField(fieldType);
            }
            // our hardcoded names take precedence over the codebeamer names
            if (isCustomField && name != "my_uml_type")
            {
                // Example: a custom field with id 10005 is stored as "10005".
                fieldName = id.ToInvariantString().FromStringPool();
            }
          
            if (typeof(T).Name == "String")
            {
                // String values go through the string pool; other values are stored as they are.
                _itemFieldValues[fieldName] = new ItemFieldValue<int>() { Name = fieldName, Value = (value as string).FromStringPool(), ItemTypeField = fieldType };
            }
            else
            {
                _itemFieldValues[fieldName] = new ItemFieldValue<int>() { Name = fieldName, Value = value, ItemTypeField = fieldType };
            }
               
        }

        private void ParseCustomFields(TrackerItem trackerItem)
        {
            if (trackerItem.CustomFields != null)
            {
                foreach (var fieldValue in trackerItem.CustomFields)
                {
                    // Null means nothing to store, for example when the field held a tracker item
                    // reference that became a relation.
                    var valueString = ParseCustomFieldValue(fieldValue);
                    if (valueString != null)
                    {
                        // ignore EA_Guid fields when creating the field lists
                        if (fieldValue.Name != "ea_guid")
                        {
                            AddFieldValue(fieldValue.Name, valueString, true);
                        }
                        // We already create the ea_guid for the item from the custom fields
                    }
                }
            }
        }

        /// <summary>
        /// All three overloads store their value under the "CB" group, using the name returned by
        /// GetCodebeamerName as the key.
        /// </summary>
        protected static void AddOrUpdatePropertyNotNull(IntermediateObjectBuilder ioBuilder, string name, int value)
        {
            ioBuilder.AddOrUpdateProperty(
                GetCodebeamerName(name),
              "CB",
              value.ToInvariantString().FromStringPool());
        }

        protected static void AddOrUpdatePropertyNotNull(IntermediateObjectBuilder ioBuilder, string name, string value)
        {
            // A null value is stored as an empty string, so the property is always present.
            ioBuilder.AddOrUpdateProperty(
                GetCodebeamerName(name),
                "CB",
                (value ?? string.Empty).FromStringPool());
        }

        protected static void AddOrUpdatePropertyNotNull(IntermediateObjectBuilder ioBuilder, string name, DateTime value)
        {
            // Removes the whole milliseconds, for example 12:30:45.678 becomes 12:30:45.000. Ticks
            // below one millisecond remain, and the "o" round-trip format writes seven fractional
            // digits.
            value = value.AddMilliseconds(-value.Millisecond);
            var finalValue = value.ToString("o").FromStringPool();
            ioBuilder.AddOrUpdateProperty(GetCodebeamerName(name), "CB", finalValue);
        }

        private static string GetCodebeamerName(string name)
        {
            // The returned name is used as the property key and in relation type names.
            string codebeamerName = MelteBex.Components.Codebeamer.OpenApi.ManualConstants.TrackerFieldsParser.FieldHardcodedNameToId(name);
            return codebeamerName;
        }

        /// <summary>
        /// retrieves the EA_Guid from the customfield list, to be able to geneate the identifier.
        /// </summary>
        /// <param name="trackerItem"></param>
        /// <returns></returns>
        protected static string GetEaGuid(TrackerItem trackerItem)
        {
            // Only a TextFieldValue named exactly "ea_guid" counts; any other case yields null.
            var customField = trackerItem?.CustomFields?
                .FirstOrDefault(m => "ea_guid".Equals(m.Name)) as TextFieldValue;
            return customField?.Value.FromStringPool();
        }

        protected sealed override Identifier UpdateIdentifier()
        {
            // With an ea_guid field the item is marked as originating from EA. This method never
            // resets that flag to false.
            if (TryGetFieldValue("ea_guid", out IItemFieldValue fieldValue))
            {
                _originatesFromEa = true;
                _identifier = Identifier.Create(((fieldValue.Value as string)!).FromStringPool());
            }
            else
            {
                // Without an ea_guid, the identifier is the GuidGenerator result for the invariant
                // string of Id.
                _identifier = Identifier.Create(GuidGenerator.GetGuid(Id.ToInvariantString()).FromStringPool());
            }
            return _identifier;
        }

        private string GetApiUri(int id)
        {
            // Ids equal to the tracker id get a tracker key; all other ids get an item key.
            if (id == _rootId) // With TC-V1 the tracker root item is the same as the tracker
                return $"/tracker/{id}".FromStringPool();
            else
                return $"/item/{id}".FromStringPool();
        }

        private PropertyInfo GetProperty(string fieldValueType, string property)
        {
            var typeAndProperty = (fieldValueType + property).FromStringPool();
            // We cache because it is slow to look up via reflection for each property...
            // Can also be stored in a static dictionary but this is easier
            if (!_propertyInfoCache.TryGetValue(typeAndProperty, out PropertyInfo valueProperty))
            {
                // The type is resolved as "<assembly name>.Model.<field value type>".
                var type = codebeamerOpenApiAssembly.GetType($"{codebeamerOpenApiAssembly.GetName().Name}.Model." + fieldValueType);
                // Only properties declared on that exact type match; inherited properties are not
                // found.
                valueProperty = type.GetProperties().FirstOrDefault(m => m.Name == property && m.DeclaringType == type);
                _propertyInfoCache.Add(typeAndProperty, valueProperty);
            }

            return valueProperty;
        }

        /// <summary>
        /// parse a single custom field (Codebeamer -> EA)
        /// </summary>
        private string ParseCustomFieldValue(AbstractFieldValue customField)
        {
            // A single Value is tried first. Only when it yields null are the multi-valued Values
            // read and joined by commas, for example [1, 2] becomes "1,2".
            var res = GetValue(customField);
            if (res == null)
            {
                var multiRes = GetValues(customField);
                if (multiRes != null)                    
                {
                    res = string.Join(",", multiRes.Select(m => m.ToInvariantString()));
                }
            }
            return (res as string).FromStringPool();
        }

        private string GetValue(AbstractFieldValue fieldValue)
        {
            // Field value types without their own Value property give null here, which sends the
            // caller on to GetValues.
            var valueProperty = GetProperty(fieldValue.Type, "Value");
            var val = valueProperty?.GetValue(fieldValue);
            // Type checks run in this order and the first match wins, so a tracker item reference
            // always becomes a relation and never a value.
            if (val is TrackerItemReference v)
            {
                // create a relation
                var targetId = GetItemId(v);

                // must be the reference
                var cbRelation = new CodebeamerItemRelation(GetApiUri(Id), GetApiUri(targetId), false, $"FieldReference_{fieldValue.FieldId.ToInvariantString()}".FromStringPool());
                cbRelation.TargetCommonItemId = v.CommonItemId;
                cbRelation.TargetId = v.Id;
                AddRelation(cbRelation);
                // Null tells ParseCustomFieldValue to try the Values property next.
                return null;
            }
            else if (val is ChoiceOptionReference c)
            {
                return GetChoiceValue(c);
            }
            else if (val is AbstractReference r)
            {
                Logger.Info("Field '{0}', {1} not supported, taking value", fieldValue.Name, fieldValue.Type);
                return r.Name.FromStringPool();
            }
            else if (val != null)
            {
                // Plain values use ToString, which depends on the current culture for numbers and
                // dates.
                return val.ToString();
            }
            return null;
        }

        private IEnumerable<object> GetValues(AbstractFieldValue fieldValue)
        {
            var valuesProperty = GetProperty(fieldValue.Type, "Values");
            // Null when the type has no Values property or the value is not an enumerable of
            // objects.
            var vals = valuesProperty?.GetValue(fieldValue) as IEnumerable<object>;
            if (vals == null)
                return null;
            var lv = vals.ToList();

            var refs = lv.OfType<AbstractReference>().ToList();
            // If any element is a tracker item reference, those become relations and the whole
            // field is dropped.
            var hasMatchingRefs = ProcessReferences(fieldValue.FieldId.ToInvariantString(), refs);
            if (hasMatchingRefs)
            {
                // do not return a custom field, as it is considered a complex type
                return null;
            }

            // Other references contribute only their names.
            var vals2 = refs.Select(m => (object)m.Name).ToList();
            if (vals2.Count > 0)
                return vals2;

            // Nested field lists are flattened to "name=value" strings.
            var vals3 = lv.OfType<List<AbstractFieldValue>>().ToList();
            var vals4 = vals3.Select(ParseObjectCustomProperty).ToList();

            if (vals4.Count > 0)
                return vals4;
            // Plain values are returned unchanged. An empty list is returned as well, and the
            // caller then joins it to an empty string, not null.
            return lv;
        }

        /// <summary>
        /// Returns true only when at least one tracker item reference was found. Other reference
        /// kinds are skipped. The relation type name runs the field id through GetCodebeamerName,
        /// whereas GetValue uses the raw field id.
        /// </summary>
        private bool ProcessReferences(string fieldValueId, List<AbstractReference> listOfAbstractReferences)
        {
            if (listOfAbstractReferences == null || !listOfAbstractReferences.Any())
            {
                return false;
            }
            bool hasAnyRefs = false;
            foreach (TrackerItemReference item in listOfAbstractReferences.OfType<TrackerItemReference>())
            {
                hasAnyRefs = true;
                var relation = new CodebeamerItemRelation(
                    sourceKey: GetApiUri(Id),
                    targetKey: GetApiUri(GetItemId(item)),
                    isSuspect: false,
                    relationShipTypeName: $"FieldReference_{GetCodebeamerName(fieldValueId)}".FromStringPool())
                {
                    TargetCommonItemId = item.CommonItemId,
                    TargetId = item.Id
                };

                AddRelation(relation);
            }
            return hasAnyRefs;
        }

        private object ParseObjectCustomProperty(List<AbstractFieldValue> lv)
        {
            // Example: fields a=1 and b=x give "a=1,b=x". Each value is parsed recursively, so
            // nested tracker item references can add relations here as well.
            return string.Join(",", lv.Select(m => $"{m.Name}={ParseCustomFieldValue(m)}"));
        }

        private string GetChoiceValue(ChoiceOptionReference choice)
        {
            // A null choice or a choice without a name gives an empty string.
            return (choice?.Name ?? "").FromStringPool();
        }

        // The item ID that we choose for the Codebeamer item
        // for Codebeamer branching this field has valuable information about where an item is clone
        // there we need to map from Mapped CodebeamerItem -> Master CodebeamerItem. This serves as that Identifier
        // If this is not a branched item we take the CommonItemId of the codebeamer item (= Original item)
        //
        // Warning: Once an item is branched, and a master becomes a clone, we might get id clashes!
        private static int GetItemId(int? branchedId, TrackerItem item)
        {
            // Example: with no branch id, CommonItemId 0 and Id 42 give 42, while CommonItemId 17
            // gives 17.
            if (!branchedId.HasValue)
            {
                if (item.CommonItemId == 0)
                    return item.Id;
                return item.CommonItemId;
            }
            return branchedId.Value;
        }

        private static int GetItemId(AbstractReference identifierFields)
        {
            // A null reference maps to 0.
            if (identifierFields == null)
                return 0;
            if (identifierFields.CommonItemId == 0)
                return identifierFields.Id;
            return identifierFields.CommonItemId;
        }

        private int GetItemStateId(ChoiceOptionReference cbOptionField)
        {
            // 0 when there is no choice, matching the state id used for an unknown status.
            return cbOptionField?.Id ?? 0;
        }
    }
}

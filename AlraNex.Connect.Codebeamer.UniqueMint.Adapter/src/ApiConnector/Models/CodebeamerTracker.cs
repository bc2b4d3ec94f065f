/*
 * Wraps a Codebeamer API Tracker as an item. The constructor copies the name, description,
 * version, timestamps and users from the API object. Id becomes the master tracker id, while the
 * API tracker's own id goes to the base and into Uri, so Key and Uri can name different trackers.
 * CreateIntermediateObjectBuilder first refreshes the identifier. It then writes meta tags and
 * each property under the "CB" source, mapping every property name through the tracker fields
 * parser.
 */
using System;
using System.Diagnostics;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Extensions;

using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;

[DebuggerDisplay("Id: {Id}, Key: {Key}")]
public class CodebeamerTracker
   : ItemBase<int>, IItem<int>, IItemName<int>, IItemApi<int>, IItemUserAndDate<int>, IIntermediateObjectItem
{
   private readonly string _key;
   private readonly string? _rootEaGuid;
   private readonly string _apiType;

   private string? _name;
   private int _version;
   private DescriptionFormatEnum? _descriptionFormat;

   public CodebeamerTracker(Tracker apiTracker, int masterTrackerId, string? rootEAGuid, string baseUrl,
      IItemType<int> itemType)
      : base(apiTracker.Id, baseUrl)
   {
      _rootEaGuid = rootEAGuid;

      // Key is built from this master id, whereas Uri uses apiTracker.Id.
      Id = masterTrackerId;

      Uri = $"/tracker/{apiTracker.Id}".FromStringPool();
      
      Name = apiTracker.Name.FromStringPool();
      Description = apiTracker.Description.FromStringPool();
      DescriptionFormat = apiTracker.DescriptionFormat;
      Version = apiTracker.Version;
      CreatedOn = apiTracker.CreatedAt;
      ModifiedOn = apiTracker.ModifiedAt;
      // A missing creator or modifier maps to the shared empty user rather than null.
      CreatedBy = apiTracker.CreatedBy == null ? CodebeamerUserManager.EmptyUser : CodebeamerUserManager.GetOrAddUser(apiTracker.CreatedBy);
      ModifiedBy = apiTracker.ModifiedBy == null ? CodebeamerUserManager.EmptyUser : CodebeamerUserManager.GetOrAddUser(apiTracker.ModifiedBy);
      ItemType = itemType;
      _key = $"/tracker/{Id}".FromStringPool();
      _apiType = "Tracker".FromStringPool();
   }

   public override string ApiType => _apiType;

   public override string Key => _key;

   public virtual string? Name
   {
      get => _name;
      set => _name = value;
   }

   public override string SortValue => Name!;

   public override string DisplayName => Name!;

   public int Version
   {
      get => _version;
      set => _version = value;
   }

   public DescriptionFormatEnum? DescriptionFormat
   {
      get => _descriptionFormat;
      set => _descriptionFormat = value;
   }

   public override IntermediateObjectBuilder CreateIntermediateObjectBuilder(Identifier? overrideIdentifier)
   {
      // Refreshes _identifier so the fallback below reflects the current root GUID or root id.
      UpdateIdentifier();

      string cbId = Id.ToInvariantString();
      // An override is used only when its Id is non-empty; null or empty falls back to the
      // root-derived identifier.
      Identifier id = string.IsNullOrEmpty(overrideIdentifier?.Id) ? _identifier : overrideIdentifier;
      var builder = new IntermediateObjectBuilder(id);
      builder.MetaInfo.AddOrUpdateInfoTag("CbType", ApiType);
      builder.MetaInfo.AddOrUpdateInfoTag("Id", cbId);

      SetProp(builder, "Id", cbId);
      SetProp(builder, "Uri", Uri);
      SetProp(builder, "Name", Name);
      SetProp(builder, "Version", Version.ToInvariantString());
      SetProp(builder, "Description", Description);

      // An absent format is written as an empty string by the string overload.
      SetProp(builder, "DescriptionFormat",
         DescriptionFormat.HasValue ? DescriptionFormat.Value.ToInvariantString() : null);

      // These take the DateTime overload, which truncates the value to whole seconds.
      SetProp(builder, "CreatedAt", CreatedOn);
      SetProp(builder, "CreatedBy", CreatedBy?.UserName);

      SetProp(builder, "ModifiedAt", ModifiedOn);
      SetProp(builder, "Modifier", ModifiedBy?.UserName);

      SetProp(builder, "Type", ItemType.Key);

      return builder;
   }

   /// <summary>
   /// A missing name throws FieldValueNotFoundException.
   /// </summary>
   protected T GetFieldValue<T>(string name) => _itemFieldValues.TryGetValue(name, out var fieldValue)
      ? (T)fieldValue
      : throw new FieldValueNotFoundException(name);

   /// <summary>
   /// Returns the default only when the name is absent, not when the stored value is null.
   /// </summary>
   protected T GetFieldValue<T>(string name, T defaultValue) =>

      _itemFieldValues.TryGetValue(name, out var fieldValue)
         ? (T)fieldValue
         : defaultValue;

   private void SetProp(IntermediateObjectBuilder builder, string name, DateTime time)
   {
      // Drops the millisecond component, for example 10:15:30.250 becomes 10:15:30.000, so the
      // round-trip "o" text carries no milliseconds.
      time = time.AddMilliseconds(-time.Millisecond);

      string value = time.ToString("o").FromStringPool();

      builder.AddOrUpdateProperty(GetPropertyName(name), "CB", value);
   }

   private void SetProp(IntermediateObjectBuilder builder, string name, string? value)
   {
      // Null becomes an empty string, so every property is always written.
      builder.AddOrUpdateProperty(GetPropertyName(name), "CB", (value ?? string.Empty).FromStringPool());
   }

   /// <summary>
   /// Translates a fixed field name such as "Name" into the identifier used as the property key.
   /// </summary>
   private static string GetPropertyName(string fieldName) => MelteBex.Components.Codebeamer.OpenApi.ManualConstants.TrackerFieldsParser.FieldHardcodedNameToId(fieldName);

   protected override Identifier UpdateIdentifier()
   {
      // Without a root EA GUID, the GUID is generated from the invariant text of the root id;
      // otherwise the given GUID is used as is.
      _identifier = _rootEaGuid is null
         ? Identifier.Create(GuidGenerator.GetGuid(_rootId.ToInvariantString()))
         : Identifier.Create(_rootEaGuid);
      

      return _identifier;
   }
}

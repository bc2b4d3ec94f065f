using System.Linq;
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector
{

  /// <summary>
  /// Prepares field values for item requests
  /// </summary>
  public abstract class ApiConnectorFieldValueHandler<TId, TItemField, TItem>
    where TItemField : IItemField<TId>
    where TItem : IItem<TId>
  {
    /// <summary>
    /// Item type definition
    /// </summary>
    protected IItemType<TId> _itemType;
    /// <summary>
    /// When false, required fields left without a value after defaults are applied are not
    /// reported.
    /// </summary>
    protected bool _validateRequiredFields = false;

    /// <summary>
    /// Collected on this instance and never cleared by the shown methods, so warnings accumulate
    /// across calls.
    /// </summary>
    protected System.Collections.Generic.List<string> _fieldWarnings;

    /// <summary>
    /// Sets the value for an item field
    /// </summary>
    /// <param name="result">Dictionary that contains field values for API POST request</param>
    /// <param name="field">Specified field definition</param>
    /// <param name="propertyValue">Potential field value set</param>
    protected abstract void SetFieldValue(System.Collections.Generic.Dictionary<string, object> result, IItemField<TId> field, string propertyValue = "");

    /// <summary>
    /// Method method determines if specified field is writeable
    /// </summary>
    /// <param name="field">Field definition to be tested</param>
    /// <returns>Determined field writeable flag</returns>
    protected abstract bool IsFieldWriteable(IItemField<TId> field);

    public ApiConnectorFieldValueHandler(IItemType<TId> itemType, bool validateRequiredFields)
    {
      _itemType = itemType;
      _validateRequiredFields = validateRequiredFields;
      _fieldWarnings = new();
    }

    public System.Collections.Generic.IEnumerable<string> FieldWarnings => _fieldWarnings;

    /// <summary>
    /// Field values are layered: existing item values first, then supplied property values, then
    /// defaults for whatever is still missing. Keys are server names compared case-insensitively,
    /// so a later SetFieldValue for the same field overrides an earlier one.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, object> PrepareValues(System.Collections.Generic.IDictionary<string, string> propertyValues, bool validateEAProperties = true, TItem existingItem = default)
    {
      var resultCollection = new System.Collections.Generic.Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);
      System.Collections.Generic.HashSet<string> missingRequiredFields = new();

      // Only fields of the concrete TItemField type are considered; other field definitions are
      // skipped silently.
      foreach (var field in _itemType.Fields.OfType<TItemField>())
      {			
        // Non-writeable fields are never sent and never counted as missing, even when required.
        if (IsFieldWriteable(field))
        {
          // adding values found relative to the existing item first
          if (existingItem != null)
          {
            if (existingItem.TryGetFieldValue(field.Name, out IItemFieldValue<TId> fieldValue))
            {
              SetFieldValue(resultCollection, field, fieldValue.Value?.ToString() ?? string.Empty);
            }
          }

          // adding values on top
          if (propertyValues.TryGetValue(field.Name, out string propertyString))
          {
            // Runs after the existing value so a supplied property wins on update.
            SetFieldValue(resultCollection, field, propertyString);
          }

          // scenario in which propertyValue doesn't contain value for the field
          if (!resultCollection.ContainsKey(field.ServerName))
          {
            // These two identity fields get no default; a missing value aborts immediately rather
            // than being collected with other missing fields.
            if (field.Name.Equals("ea_guid") ||
              field.Name.Equals("my_uml_type")
              )
            {
              throw new ApiConnectorException($"Item type '{_itemType.Name}' field '{field.Name}' - value must be supplied");
            }
            SetDefaultFieldValue(resultCollection, field);
          }

          // Checked after defaults, so a required string or text field given "--" by
          // SetDefaultFieldValue never counts as missing.
          if (_validateRequiredFields && field.Required && !resultCollection.ContainsKey(field.ServerName))
          {
            missingRequiredFields.Add(field.Name);
          }
        }
      }

      // All missing required fields are reported together in one exception, e.g. "Name, Owner".
      if (missingRequiredFields.Count > 0)
      {
        throw new ApiConnectorException("Cannot create '" + _itemType.Name + "' item, following required fields are missing: " + string.Join(", ", missingRequiredFields));
      }

      // Prefix match on the keys, so a server name that only starts with the identity field name
      // also satisfies the check.
      if (validateEAProperties)
      {
        if (resultCollection.Keys.Any(f => f.StartsWith("ea_guid")) == false)
        {
          throw new ApiConnectorException($"Item type '{_itemType.Name}' doesn't contain definition of the required field '{"ea_guid"}'");
        }
        if (resultCollection.Keys.Any(f => f.StartsWith("my_uml_type")) == false)
        {
          throw new ApiConnectorException($"Item type '{_itemType.Name}' doesn't contain definition of the required field '{"my_uml_type"}'");
        }
      }

      return resultCollection;
    }

    /// <summary>
    /// Prepares values for item creation
    /// </summary>
    /// <param name="propertyValues">Dictionary that contains property value pairs relative to the current item type</param>
    /// <returns>Dictionary that contains field values for creating new item</returns>
    public System.Collections.Generic.Dictionary<string, object> PrepareValuesForCreate(System.Collections.Generic.IDictionary<string, string> propertyValues)
    {
      // Create always validates the identity fields and has no existing item to start from.
      return PrepareValues(propertyValues);
    }

    /// <summary>
    /// Prepares values for item update
    /// </summary>
    /// <param name="propertyValues">Dictionary that contains property value pairs relative to the current item type</param>
    /// <param name="existingItem">Existing item definition</param>   
    /// <returns>Dictionary that contains field values for updating existing item</returns>
    public System.Collections.Generic.Dictionary<string, object> PrepareValuesForUpdate(System.Collections.Generic.IDictionary<string, string> propertyValues, TItem existingItem)
    {
      return PrepareValues(propertyValues, validateEAProperties: true, existingItem);
    }

    /// <summary>
    /// Prepares values for item description update
    /// </summary>
    /// <param name="item">Existing item definition</param>   
    /// <returns>Dictionary that contains field values for updating existing item description</returns>
    public System.Collections.Generic.Dictionary<string, object> PrepareValuesForDescription(TItem item)
    {
      // Uses the item's own type rather than the handler's item type, and takes values only from
      // the item itself, with no identity-field check.
      var resultCollection = new System.Collections.Generic.Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);
      System.Collections.Generic.HashSet<string> missingRequiredFields = new();

      foreach (var field in item.ItemType.Fields.OfType<TItemField>())
      {
        if (IsFieldWriteable(field))
        {
          if (item.TryGetFieldValue(field.Name, out IItemFieldValue<TId> fieldValue))
          {
            string value = fieldValue.Value?.ToString() ?? string.Empty;
            SetFieldValue(resultCollection, field, value);
          }				

          // scenario in which propertyValue doesn't contain value for the field
          if (!resultCollection.ContainsKey(field.ServerName))
          {
            SetDefaultFieldValue(resultCollection, field);
          }


          if (_validateRequiredFields && field.Required && !resultCollection.ContainsKey(field.ServerName))
          {
            missingRequiredFields.Add(field.Name);
          }

        }
      }

      if (missingRequiredFields.Count > 0)
      {
        throw new ApiConnectorException("Cannot create '" + item.ItemType.Name + "' item, following required fields are missing: " + string.Join(", ", missingRequiredFields));
      }
      
      return resultCollection;
    }

    /// <summary>
    /// Sets the default empty field value
    /// </summary>
    /// <param name="result">Result dictionary</param>
    /// <param name="field">Field</param>
    protected virtual void SetDefaultFieldValue(System.Collections.Generic.Dictionary<string, object> result, IItemField<TId> field)
    {
      // Only string, text and lookup kinds receive a default; every other field type stays absent
      // and may be reported as missing.
      switch (field.FieldType)
      {      			
        case FieldDataTypes.String:
        case FieldDataTypes.Text:
          if (field.Required 
            && !field.Name.Equals("ea_guid") 
            && !field.Name.Equals("my_uml_type"))
          {
            // Required text is padded with "--" so the request carries a non-empty value; identity
            // fields are excluded so their absence is still detected.
            SetFieldValue(result, field, "--");
          }
          break;

        case FieldDataTypes.Lookup:
        case FieldDataTypes.MultiLookup:
          // Lookups always get an empty value, so a required lookup never appears in the
          // missing-fields list.
          SetFieldValue(result, field, "");
          break;

        default:
          break;
      }
    }

    /// <summary>
    /// Sets the default value on a field with the given name
    /// </summary>
    /// <param name="result">Result dictionary</param>
    /// <param name="fieldName">Name of the field to set to default value</param>
    public void SetDefaultFieldValue(System.Collections.Generic.Dictionary<string, object> result, string fieldName)
    {
      // An unknown or non-writeable field name leaves the dictionary unchanged.
      if (this._itemType.TryGetFieldByName(fieldName, out IItemField<TId> field))
      {
        if (IsFieldWriteable(field))
        {
          SetDefaultFieldValue(result, field);
        }
      }
    }

  }
}

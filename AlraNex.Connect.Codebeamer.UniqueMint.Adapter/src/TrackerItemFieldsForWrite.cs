/*
 * Converts string values taken from diagram node properties into codebeamer tracker item field
 * values and reports each outcome in a WriteInformation. At construction it changes the type of
 * some fields in the parser's list and appends two more, so the parser passed in is modified and
 * every later lookup through it sees those changes. SetItemField finds a field by id, maps its
 * type string to FieldTypes, then sends it down either the standard or the custom conversion path.
 * The overload that takes an item always uses the custom path and lets the item's state and stored
 * values shape the result. Choice values are resolved by GetOption against the field's options,
 * which SetStatus also uses for the Status field. Missing fields, unsupported types and unmatched
 * options are reported as flags, but number, date and boolean conversions can still throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Flurl.Util;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.Components.Codebeamer.OpenApi;
using MelteBex.Components.Codebeamer.OpenApi.ManualConstants;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using ChoiceFieldValue = AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ChoiceFieldValue;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter
{
    public class TrackerItemFieldsForWrite
    {
        /// <summary>
        /// Field ids whose type is forced to SingleOptionChoiceField, matched by id only, whatever
        /// type the parser reported.
        /// </summary>
        private readonly List<int> _useSingleChoiceOptioFieldForSpecificFields = new() { 2, 7 };
        /// <summary>
        /// Field ids forced to UserListField; neither conversion switch has a case for that type,
        /// so writes to these fields end flagged FieldTypeNotSupported.
        /// </summary>
        private readonly List<int> _userListFields = new(){5};

        /// <summary>
        /// The parser's TrackerFields list is edited in place: type fixes run first, then two
        /// entries are appended. Each new instance appends them again, so several instances built
        /// over one parser add ids 17 and 21 more than once.
        /// </summary>
        public TrackerItemFieldsForWrite(TrackerFieldsParser parser)
        {
            _trackerFieldsParser = parser;
            ProccessSpecificFields();
            AddCalculatedFields();
        }
        
        /// <summary>
        /// Fixes the field type of fields which are wrong from the codebeamer API.
        /// </summary>
        private void ProccessSpecificFields()
        {
            var fields = _trackerFieldsParser.TrackerFields;
            foreach (var field in fields)
            {
                if (_useSingleChoiceOptioFieldForSpecificFields.Contains(field.Id))
                {
                    field.Type = "SingleOptionChoiceField";
                }
                else if (_userListFields.Contains(field.Id))
                {
                    field.Type = "UserListField";
                }
            }
        }

        /// <summary>
        /// Some fields are actually calculated fields which should be viewed and edited, they are missing in the codebeamer API and therefore added here.
        /// </summary>
        private void AddCalculatedFields()
        {
            //Add missing calculated fields
            AbstractField field = new AbstractField();
            // TrackerItemChoiceField is not a FieldTypes member, so Enum.TryParse fails for ids 17
            // and 21 and SetItemField reports FieldTypeNotSupported for them.
            field.Id = 17;
            field.Name = "Subjects";
            field.Type = "TrackerItemChoiceField";

            _trackerFieldsParser.TrackerFields.Add(field);

            AbstractField field2 = new AbstractField();
            field2.Id = 21;
            field2.Name = "Teams";
            field2.Type = "TrackerItemChoiceField";

            _trackerFieldsParser.TrackerFields.Add(field2);
        }

        /// <summary>
        /// Names are matched case-insensitively against AbstractField.Type by Enum.TryParse; a type
        /// string not listed here makes SetItemField return FieldTypeNotSupported before any
        /// conversion.
        /// </summary>
        private enum FieldTypes
        {
            BoolField,
            ColorField,
            CountryField,
            DateField,
            DecimalField,
            DurationField,
            IntegerField,
            LanguageField,
            OptionChoiceField,
            TextField,
            UserField,
            WikiTextField,
            UrlField,
            SingleOptionChoiceField,
            UserListField,
            UserChoiceField
        }
        /// <summary>
        /// Shared with the caller; the constructor changes its field list, and every field lookup
        /// in this class goes through it.
        /// </summary>
        private readonly TrackerFieldsParser _trackerFieldsParser;

        /// <summary>
        /// Parses the diagram node properties to the codebeamer tracker item model.
        /// </summary>
        /// <param name="fieldId">Id of the field.</param>
        /// <param name="value">String value from diagram node properties.</param>
        /// <param name="isCreate">Flag indicating whether the item is a new item or not.</param>
        /// <returns>Information if write was successful.</returns>
        internal WriteInformation SetItemField(int fieldId, string value, bool isCreate = false)
        {
            var writeInformation = new WriteInformation();
            // Set to true regardless of the isCreate argument, and GetOption receives this flag,
            // so in this overload an empty choice value never falls back to the Unset option; the
            // isCreate argument itself only reaches SetCustomItemField.
            writeInformation.IsCreate = true;

            var field = _trackerFieldsParser.GetField(fieldId);

            if (field == null)
            {
                writeInformation.FieldNotFound = true;
                return writeInformation;
            }

            // Decides the output shape: custom fields get typed field-value objects with FieldType
            // set, while standard fields get raw values such as a string, int, bool, DateTime or a
            // list of references.
            writeInformation.IsCustomProperty = _trackerFieldsParser.IsCustomProperty(field);
            writeInformation.FieldName = field.Name;

            if (!Enum.TryParse(field.Type, true, out FieldTypes outType))
            {
                writeInformation.FieldTypeNotSupported = true;
                return writeInformation;
            }

            if (writeInformation.IsCustomProperty)
            {
                // No item is passed, so the stored-value comparison is skipped and mandatory
                // checks use state id 0.
                SetCustomItemField(null, field, outType, value, ref writeInformation, isCreate);
            }
            else
            {
                SetStandardItemField(field, outType, value, ref writeInformation);
            }

            return writeInformation;
        }
        
        
        /// <summary>
        /// Always takes the custom path, even for standard fields, and passes the item so its state
        /// and stored choice values affect the result. IsCustomProperty and IsCreate stay false
        /// here, so an empty choice value can resolve to the Unset option.
        /// </summary>
        internal WriteInformation SetItemField(CodebeamerTrackerItem model, int fieldId, string value, bool isCreate = false)
        {
            var writeInformation = new WriteInformation();

            var field = _trackerFieldsParser.GetField(fieldId);

            if (field == null)
            {
                writeInformation.FieldNotFound = true;
                return writeInformation;
            }

            if (!Enum.TryParse(field.Type, true, out FieldTypes outType))
            {
                writeInformation.FieldTypeNotSupported = true;
                return writeInformation;
            }

            writeInformation.FieldName = field.Name;
            SetCustomItemField(model, field, outType, value, ref writeInformation, isCreate);

            return writeInformation;
        }

        private void SetStandardItemField(AbstractField field, FieldTypes fieldType, string value, ref WriteInformation writeInformation)
        {
            var fieldId = field.Id;
            // Negative ids are reported as not found.
            if (fieldId < 0)
            {
                writeInformation.FieldNotFound = true;
                return;
            }

            // Mandatory here means required in the status with id 0; a null MandatoryInStatuses
            // counts as not mandatory.
            var isMandatory = field.MandatoryInStatuses?.Any(status => status.Id == 0) == true;
            
            switch (fieldType)
            {
                case FieldTypes.TextField:
                case FieldTypes.WikiTextField:
                    // Trim is called on value, so value must not be null. Only spaces are trimmed:
                    // for a mandatory field, "   " becomes EMPTY_TEXT_VALUE, while a tab-only
                    // string is kept as it is.
                    writeInformation.Value = isMandatory && String.IsNullOrEmpty(value.Trim(' ')) ? CodebeamerTrackerItem.EMPTY_TEXT_VALUE : value;
                    break;
                case FieldTypes.DurationField:
                case FieldTypes.IntegerField:
                    // Convert.ToInt32 returns 0 for null and throws on text such as "abc" or on
                    // out-of-range numbers; durations are written as int here but as Int64 in the
                    // custom path.
                    writeInformation.Value = Convert.ToInt32(value);
                    break;
                case FieldTypes.BoolField:
                    // Only "true" in any casing gives true; "1" or "yes" give false, and a null
                    // value throws.
                    writeInformation.Value = value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
                    break;
                case FieldTypes.DateField:
                    // Parsed with the current culture; null gives DateTime.MinValue and
                    // unparseable text throws.
                    writeInformation.Value = Convert.ToDateTime(value);
                    break;
                case FieldTypes.CountryField:
                    // Entries are not trimmed, so "DE, FR" yields "DE" and " FR".
                    var countryValues = value.Split(',').ToList();
                    var countryField = new Components.OpenApi.Model.CountryFieldValue(countryValues, fieldId);
                    writeInformation.Value = countryField;
                    break;
                case FieldTypes.LanguageField:
                    var languageValues = value.Split(',').ToList();
                    var languageField = new LanguageFieldValue(languageValues, fieldId);
                    writeInformation.Value = languageField;
                    break;
                case FieldTypes.OptionChoiceField:
                    // Entries are not trimmed: in "High, Low" the second name is " Low", which
                    // fails the lookup and sets ValueNotFoundInLookup while "High" is still
                    // written. If nothing matches, Value stays unset.
                    var options = value.Split(',').ToList();
                    var optionReferences = new List<AbstractReference>();

                    foreach (var option in options)
                    {
                        var choiceOptionReference = GetOption(field, option, writeInformation.IsCreate);

                        if (choiceOptionReference != null)
                        {
                            optionReferences.Add(choiceOptionReference);
                        }
                        else
                        {
                            writeInformation.ValueNotFoundInLookup = true;
                        }
                    }

                    if (optionReferences.Any())
                    {
                        writeInformation.Value = optionReferences;
                    }

                    break;
                case FieldTypes.SingleOptionChoiceField:
                    // The whole value is treated as one option name. The lookup tests the field's
                    // runtime class, so a field whose Type string was rewritten but that is not an
                    // OptionChoiceField instance always misses.
                    var option2 = GetOption(field, value, writeInformation.IsCreate);
                    if (option2 != null)
                    {
                        writeInformation.Value = option2;
                    }
                    else
                    {
                        writeInformation.ValueNotFoundInLookup = true;
                    }

                    break;
                default:
                    writeInformation.FieldTypeNotSupported = true;
                    break;
            }
        }

        private void SetCustomItemField(CodebeamerTrackerItem codebeamerItem, AbstractField field, FieldTypes fieldType,
            string value, ref WriteInformation writeInformation, bool isCreate)
        {
            var fieldId = field.Id;
            if (fieldId < 0)
            {
                writeInformation.FieldNotFound = true;
                return;
            }

            IItemFieldValue<int>? customFieldValue = null;
            // Stored item values are read only for choice fields, and only when an item was
            // supplied. They are used later to clear ValueNotFoundInLookup when the incoming value
            // equals the stored one.
            var validateIfCustomFieldValueIsNullOrEmpty = codebeamerItem != null && fieldType is FieldTypes.OptionChoiceField or FieldTypes.SingleOptionChoiceField;
            if (validateIfCustomFieldValueIsNullOrEmpty)
            {
                //Note: Looks like the value is already in field.Name case, but fallback to fields.Id
                codebeamerItem!.TryGetFieldValue(field.Name, out customFieldValue);
                if (customFieldValue == null)
                {
                    // Falls back to the id formatted with the invariant culture as the key, for
                    // example 1234 becomes "1234".
                    codebeamerItem!.TryGetFieldValue(fieldId.ToInvariantString(), out customFieldValue);
                }
            }
            
            // Uses the item's StateId, or 0 without an item. For example, a field mandatory only
            // in status 3 counts as mandatory only when the item is in state 3.
            var isMandatory = field.MandatoryInStatuses?.Any(status => status.Id == (codebeamerItem?.StateId ?? 0)) == true;

            switch (fieldType)
            {
                case FieldTypes.TextField:
                    var testField = new TextFieldValue(value, fieldId);
                    writeInformation.Value = testField;
                    writeInformation.FieldType = "TextField";
                    break;
                case FieldTypes.DurationField:
                    // Int64 conversion; null gives 0 and non-numeric text throws.
                    var durationField = new DurationFieldValue(Convert.ToInt64(value), fieldId);
                    writeInformation.Value = durationField;
                    writeInformation.FieldType = "DurationField";
                    break;
                case FieldTypes.IntegerField:
                    var integerField = new IntegerFieldValue(Convert.ToInt32(value), fieldId);
                    writeInformation.Value = integerField;
                    writeInformation.FieldType = "IntegerField";
                    break;
                case FieldTypes.BoolField:
                    // Convert.ToBoolean accepts only "true" or "false", ignoring case and
                    // surrounding whitespace; null gives false, and text such as "1" throws.
                    var boolField = new BoolFieldValue(Convert.ToBoolean(value), fieldId);
                    writeInformation.Value = boolField;
                    writeInformation.FieldType = "BoolField";
                    break;
                case FieldTypes.DateField:
                    writeInformation.Value = new DateFieldValue(Convert.ToDateTime(value), fieldId);
                    writeInformation.FieldType = "DateField";
                    break;
                case FieldTypes.CountryField:
                    // Unlike the standard path, a null value yields an empty list instead of
                    // throwing.
                    var countryValues = value?.Split(',') ?? Array.Empty<string>();
                    var countryField = new Components.OpenApi.Model.CountryFieldValue(countryValues.ToList(), fieldId);
                    writeInformation.Value = countryField;
                    writeInformation.FieldType = "CountryField";
                    break;
                case FieldTypes.LanguageField:
                    var languageValues = value?.Split(',') ?? Array.Empty<string>();
                    var languageField = new Components.OpenApi.Model.LanguageFieldValue(languageValues.ToList(), fieldId);
                    writeInformation.Value = languageField;
                    writeInformation.FieldType = "LanguageField";
                    break;
                case FieldTypes.OptionChoiceField:
                    var optionReferences = new List<AbstractReference>();
                    // Entries are trimmed and blanks dropped: " A, ,B " gives ["A","B"], and null
                    // or all-blank input gives no entries.
                    var options = value?.Split(',').Select(o => o.Trim()).Where(o => o.Length > 0).ToArray() ?? Array.Empty<string>();
                    foreach (var option in options)
                    {
                        var choiceOptionReference = GetOption(field, option, writeInformation.IsCreate);

                        if (choiceOptionReference == null)
                        {
                            writeInformation.ValueNotFoundInLookup = true;
                            continue;
                        }
                        optionReferences.Add(choiceOptionReference);
                    }

                    if (optionReferences.Any())
                    {
                        var multiChoiceField = new ChoiceFieldValue(optionReferences, field.Id);
                        writeInformation.Value = multiChoiceField;
                    }
                    else
                    {
                        // When nothing matched, a non-mandatory field is cleared by writing the
                        // Unset option, which GetOption returns only when IsCreate is false and
                        // the field has such an option. The lookup flag is set either way: value
                        // "" through the item overload ends with Value=[Unset] and
                        // ValueNotFoundInLookup true.
                        if (!isMandatory)
                        {
                            var choiceOptionReference = GetOption(field, null, writeInformation.IsCreate); //Empty
                            if (choiceOptionReference != null)
                            {
                                optionReferences.Add(choiceOptionReference);
                                var multiChoiceField = new ChoiceFieldValue(optionReferences, field.Id);
                                writeInformation.Value = multiChoiceField;
                            }   
                        }
                        writeInformation.ValueNotFoundInLookup = true;
                    }

                    // "as" binds tighter than "==", so this compares value with the stored value
                    // read as a string. Equal values clear the flag, and without an item a null
                    // value also clears it because both sides are null.
                    if (value == customFieldValue?.Value as String)
                    {
                        writeInformation.ValueNotFoundInLookup = false;
                    }

                    writeInformation.FieldType = "OptionChoiceField";
                    
                    break;
                case FieldTypes.SingleOptionChoiceField:

                    // A mandatory field never resolves an empty value, so the Unset fallback is
                    // skipped and the lookup flag is set.
                    var option2 = isMandatory && String.IsNullOrEmpty(value) ? null : GetOption(field, value, writeInformation.IsCreate);
                    if (option2 != null)
                    {
                        // The isCreate argument, not writeInformation.IsCreate, picks the shape:
                        // new items get a ChoiceFieldValue wrapping the single reference, and
                        // existing items get the bare reference.
                        if (isCreate)
                        {
                            var singleChoiceField =
                                new ChoiceFieldValue(new List<AbstractReference>() { option2 }, fieldId);
                            writeInformation.Value = singleChoiceField;
                        }
                        else
                        {
                            writeInformation.Value = option2;
                        }
                    }
                    else
                    {
                        writeInformation.ValueNotFoundInLookup = true;
                    }

                    if (value == customFieldValue?.Value as String)
                    {
                        writeInformation.ValueNotFoundInLookup = false;
                    }

                    writeInformation.FieldType = "SingleOptionChoiceField";
                    break;
                // User, URL and user-choice fields are recognised types but are reported as
                // unsupported instead of being written.
                case FieldTypes.UserField:
                    writeInformation.FieldTypeNotSupported = true;
                    break;
                case FieldTypes.WikiTextField:
                    var testField2 = new Components.OpenApi.Model.WikiTextFieldValue(value, fieldId);
                    writeInformation.Value = testField2;
                    writeInformation.FieldType = "WikiTextField";
                    break;
                case FieldTypes.ColorField:
                    var colorField2 = new Components.OpenApi.Model.ColorFieldValue(value, fieldId);
                    writeInformation.Value = colorField2;
                    writeInformation.FieldType = "ColorField";
                    break;
                case FieldTypes.DecimalField:
                    // Parsed with the current culture, so the meaning of "1,5" versus "1.5"
                    // depends on the locale; null gives 0.
                    var decimalField2 = new Components.OpenApi.Model.DecimalFieldValue(Convert.ToDouble(value), fieldId);
                    writeInformation.Value = decimalField2;
                    writeInformation.FieldType = "DecimalField";
                    break;
                case FieldTypes.UrlField:
                    writeInformation.FieldTypeNotSupported = true;
                    break;
                case FieldTypes.UserChoiceField:
                    writeInformation.FieldTypeNotSupported = true;
                    break;
                default:
                    writeInformation.FieldTypeNotSupported = true;
                    break;
            }
        }

        /// <summary>
        /// Resolves an option name to a ChoiceOptionReference by a case-insensitive,
        /// current-culture match against the field's Options, taking the first match. Fields that
        /// are not OptionChoiceField instances yield null. A null or empty name resolves to the
        /// option named Unset only when isCreate is false, and otherwise yields null. Options must
        /// be non-null for option fields.
        /// </summary>
        private AbstractReference? GetOption(AbstractField field, string? option, bool isCreate = false)
        {
            if (field is not OptionChoiceField fieldTyped)
            {
                return null;
            }

            if (!String.IsNullOrEmpty(option))
            {
                // For example, "high" matches an option named "High"; if two options differ only
                // in case, the first in list order wins.
                var option1 = fieldTyped.Options!.FirstOrDefault(p => p.Name.Equals(option, StringComparison.CurrentCultureIgnoreCase));

                if (option1 != null)
                {
                    return new ChoiceOptionReference(option1.Id, option1.Name, option1.Type);
                }
            }
            else if(!isCreate)
            {
                var option1 = fieldTyped.Options!.FirstOrDefault(p => p.Name.Equals("Unset", StringComparison.CurrentCultureIgnoreCase));
                if (option1 != null)
                {
                    return new ChoiceOptionReference(option1.Id, option1.Name, option1.Type);
                }
            }

            return null;
        }

        /// <summary>
        /// The status field is found by name, not id. GetOption runs with isCreate false, so an
        /// empty statusName selects the Unset option if one exists. A match is always wrapped in a
        /// ChoiceFieldValue, and FieldType is set whenever the field exists, even if no option
        /// matched.
        /// </summary>
        internal WriteInformation SetStatus(string statusName)
        {
            var writeInformation = new WriteInformation();
            var field = _trackerFieldsParser.GetField("Status");
            writeInformation.FieldName = field?.Name;
            
            if (field != null)
            {
                var options = new List<AbstractReference>();
                var option1 = GetOption(field, statusName);
                if (option1 != null)
                {
                    options.Add(option1);
                    var singleChoiceField = new ChoiceFieldValue(options, field.Id);
                    writeInformation.Value = singleChoiceField;
                }
                else
                {
                    writeInformation.ValueNotFoundInLookup = true;
                }
                writeInformation.FieldType = "SingleOptionChoiceFieldValue";
            }
            else
            {
                writeInformation.FieldNotFound = true;
            }

            return writeInformation;
        }
    }

    /// <summary>
    /// Result of one write attempt. The flags say why nothing, or only part, was written, and Value
    /// holds the converted value; a result can carry both a Value and ValueNotFoundInLookup when
    /// only some options matched.
    /// </summary>
    internal class WriteInformation
    {
        public bool IsCustomProperty { get; set; }
        public bool FieldNotFound { get; set; }
        public bool FieldTypeNotSupported { get; set; }
        public bool ValueNotFoundInLookup { get; set; }
        public bool ValueNotSupported { get; set; }
        public string? FieldType { get; set; }
        public string? FieldName { get; set; }
        public Object? Value { get; set; } 
        /// <summary>
        /// In the id-only SetItemField this is forced to true and keeps GetOption from falling back
        /// to the Unset option.
        /// </summary>
        public bool IsCreate { get; set; }
    }
}

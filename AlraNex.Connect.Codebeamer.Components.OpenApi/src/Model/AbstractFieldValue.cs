/*
 * Base model of a field value. Newtonsoft.Json reads its Type discriminator through JsonSubtypes
 * to choose the subclass to create, so a value whose type is "TextFieldValue" becomes a
 * TextFieldValue, and a type missing from the list falls back to this base class. Because
 * DataMember sets EmitDefaultValue to false, a FieldId of 0 and a null Name or Type are left out
 * when an instance is serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AbstractFieldValue
    /// </summary>
    [DataContract(Name = "AbstractFieldValue")]
    [JsonConverter(typeof(JsonSubtypes), "Type")]
    [JsonSubtypes.KnownSubType(typeof(TextFieldValue), "TextFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(WikiTextFieldValue), "WikiTextFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(ColorFieldValue), "ColorFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(UrlFieldValue), "UrlFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(IntegerFieldValue), "IntegerFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(BoolFieldValue), "BoolFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(DateFieldValue), "DateFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(DurationFieldValue), "DurationFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(DecimalFieldValue), "DecimalFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(ChoiceFieldValue), "ChoiceFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(CountryFieldValue), "CountryFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(LanguageFieldValue), "LanguageFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(TableFieldValue), "TableFieldValue")]
    [JsonSubtypes.KnownSubType(typeof(NotSupportedFieldValue), "NotSupportedFieldValue")]
    public partial class AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractFieldValue" /> class.
        /// </summary>
        public AbstractFieldValue()
        {
            // The parameterless constructor still sets a discriminator, so a serialized base
            // instance carries its own type name.
            this.Type = "AbstractFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractFieldValue" /> class.
        /// </summary>
        public AbstractFieldValue(int fieldId = default, string name = default, string type = default)
        {
            // The fieldId parameter defaults to 0, which serializing then leaves out.
            this.FieldId = fieldId;
            this.Name = name;
            // Only null falls back to the base type name; an empty string is kept as given.
            this.Type = type ?? "AbstractFieldValue";
        }

        /// <summary>
        /// Gets or Sets FieldId
        /// </summary>
        [DataMember(Name = "fieldId", EmitDefaultValue = false)]
        public int FieldId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }
    }
}

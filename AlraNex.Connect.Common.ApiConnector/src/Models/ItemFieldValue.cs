/*
 * Pairs a field name and value with the field definition, when the item type defines that field.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using System.Diagnostics;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("Name: {Name}, Value: {Value}, FieldType: {ItemTypeField}")]
	public class ItemFieldValue<T> : IItemFieldValue<T>
	{
		public string Name { get; set; }
		public object Value { get; set; }
		public IItemField<T> ItemTypeField { get; set; }
	}
}

/*
 * Describes one field of an item type: its data type, its flags, and a server-side name kept
 * alongside the display Name.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using System.Diagnostics;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("Id: {Id}, Name: {Name}, FieldType: {FieldType}")]
	public class ItemField<T> : ItemNameBase<T>, IItemField<T>
	{
		private FieldDataTypes _fieldType;

		public ItemField() { }
		public ItemField(T id)
		{
			Id = id;
			// A null id gives an empty Key.
			Key = id?.ToString() ?? string.Empty;
		}

		public string Label { get; set; }
		public FieldDataTypes FieldType
		{
			get => _fieldType;
			// Setting FieldType also sets FieldTypeName to the enum's text, which keeps the two in
			// step.
			set
			{
				_fieldType = value;
				FieldTypeName = _fieldType.ToString();
			}
		}
		public bool ReadOnly { get; set; }
		public bool Required { get; set; }
		public bool Synchronize { get; set; }
		public T LookupTypeId { get; set; }
		public override string ApiType => "fieldTypes";

		public string FieldTypeName { get; set; } = string.Empty;
		public string ServerName { get; set; } = string.Empty;

		/// <summary>
		/// Sets both names. ItemType indexes fields by ServerName as well, and uses Name when
		/// ServerName is empty.
		/// </summary>
		public virtual void SetName(string name) {
			Name = name;
			ServerName = name;
		}
	}
}

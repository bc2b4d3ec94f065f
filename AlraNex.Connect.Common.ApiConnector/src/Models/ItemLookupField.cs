/*
 * A field whose values live in an attached LookupType. Lookups, AddValue and TryGetValue all
 * forward to it, so LookupType must be set before any of them is used.
 */
using System.Collections.Generic;
using System.Diagnostics;
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("Id: {Id}, Name: {Name}, FieldType: {FieldType}")]
	public class ItemLookupField<TKey, TLookupValue> : ItemField<TKey>, IItemLookupField<TKey, TLookupValue>
	{
		/// <summary>
		/// Both constructors run this, so every instance reports FieldDataTypes.Lookup, which also
		/// sets FieldTypeName.
		/// </summary>
		public ItemLookupField()
		{
			FieldType = FieldDataTypes.Lookup;
		}

		public ItemLookupField(TKey id) : this()
		{
			Id = id;
			Key = id.ToString();
		}
		public ILookupType<TKey, TLookupValue> LookupType { get; set; }
		public IEnumerable<ILookupValue<TKey, TLookupValue>> Lookups => LookupType.Lookups;

		public void AddValue(ILookupValue<TKey, TLookupValue> lookupValue)
		{
			LookupType.AddValue(lookupValue);
		}

		public bool TryGetValue(TKey id, out ILookupValue<TKey, TLookupValue> lookupValue)
		{
			return LookupType.TryGetValue(id, out lookupValue);
		}
	}
}

/*
 * Base for a named set of lookup values indexed by their Id. Subclasses supply Key.
 */
using System.Collections.Generic;
using System.Diagnostics;
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("Id: {Id}, Name: {Name}")]
	public abstract class LookupType<TKey, TLookupValue> : ILookupType<TKey, TLookupValue>, IItemName<TKey>, IItemApi<TKey>
	{
		private readonly IDictionary<TKey, ILookupValue<TKey, TLookupValue>> _lookups;

		public LookupType()
		{
			_lookups = new Dictionary<TKey, ILookupValue<TKey, TLookupValue>>();
		}

		public abstract string Key { get; }
		public IEnumerable<ILookupValue<TKey, TLookupValue>> Lookups => _lookups.Values;
		public string Name { get; set; }
		public TKey Id { get; set; }

		public virtual string ApiType => "lookup";

		public void AddValue(ILookupValue<TKey, TLookupValue> lookupValue)
		{
			// A value whose Id already exists replaces the earlier one instead of throwing.
			_lookups[lookupValue.Id] = lookupValue;
		}

		public bool TryGetValue(TKey id, out ILookupValue<TKey, TLookupValue> lookupValue)
		{
			// Returns false, with a default value, when the id is not present.
			return _lookups.TryGetValue(id, out lookupValue);
		}
	}
}

/*
 * Keeps an item type's field definitions in two dictionaries that ignore case, one keyed by Name
 * and one by ServerName, with writes and lookups inside one shared lock. AddField rejects
 * duplicates, while AddOrUpdateField and AddFields overwrite. Finding a field by id scans every
 * field.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using System.Diagnostics;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("Id: {Id}, TypeKey: {Key}, Fields: {FieldCount}")]
	public abstract class ItemType<T> : ItemNameBase<T>, IItemType<T>
	{
		protected Dictionary<string, IItemField<T>> _fieldsByName;
		protected Dictionary<string, IItemField<T>> _fieldsByServerName;
		protected readonly object fieldChangeLock = new();

		public ItemType(T projectId)
		{
			_fieldsByName = new Dictionary<string, IItemField<T>>(StringComparer.InvariantCultureIgnoreCase);
			_fieldsByServerName = new Dictionary<string, IItemField<T>>(StringComparer.InvariantCultureIgnoreCase);
			ProjectId = projectId;
		}

		public T ProjectId { get; set; }
		public string Description { get; set; }

		public string Display { get; set; }
		public IEnumerable<IItemField<T>> Fields => _fieldsByName.Values;
		public int FieldCount => _fieldsByName.Count;
		public bool IsSystem { get; set; }

		public virtual void AddField(IItemField<T> field)
		{
			lock (fieldChangeLock)
			{
				// Dictionary.Add throws on a duplicate. If only the server-name insert throws, the
				// field stays registered by name alone.
				_fieldsByName.Add(field.Name, field);
				var key = field.ServerName;
				// An empty ServerName falls back to Name, so a field named Title with no server
				// name is also found under the server name Title.
				if (string.IsNullOrEmpty(key))
				{
					key = field.Name;
				}
				_fieldsByServerName.Add(key, field);
			}
		}
		

		public virtual void AddOrUpdateField(IItemField<T> field)
		{
			lock (fieldChangeLock)
			{
				// Overwriting by name does not remove an older entry held under a different server
				// name.
				_fieldsByName[field.Name] = field;
				var key = field.ServerName;
				if (string.IsNullOrEmpty(key))
				{
					key = field.Name;
				}
				_fieldsByServerName[key] = field;
			}
		}
		
		public bool TryGetFieldById(T id, out IItemField<T> field)
		{
			lock (fieldChangeLock)
			{
				// A linear scan that compares ids with object.Equals, so a null id matches a field
				// whose id is null.
				field = _fieldsByName.Values.FirstOrDefault(f => Equals(f.Id, id));
				return field != null;
			}
		}
		public bool TryGetFieldByName(string name, out IItemField<T> field)
		{
			lock (fieldChangeLock)
			{
				return _fieldsByName.TryGetValue(name, out field);
			}
		}
		public bool TryGetFieldByServerName(string name, out IItemField<T> field)
		{
			lock (fieldChangeLock)
			{
				return _fieldsByServerName.TryGetValue(name, out field);
			}
		}

		public void AddFields(IEnumerable<IItemField<T>> fields)
		{
			foreach (var field in fields)
			{
				AddOrUpdateField(field);
			}
		}
	}
}

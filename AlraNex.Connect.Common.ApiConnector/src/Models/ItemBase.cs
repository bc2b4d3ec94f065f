/*
 * Holds one item as a node in a tree: field values by name, relations, children by Id and a Parent
 * link. AddFieldValue looks up each field definition on ItemType, so ItemType must be set before
 * that call. SetParent sets Parent and then adds this item to the parent's children.
 * SearchItemInTree walks down through Children to find another node with a matching Identifier.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.DataModels.UniqueMint.MetaData;
using System.Collections.Immutable;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	public abstract class ItemBase<T> : IntermediateObjectItem<T>, IItemUserAndDate<T>, IItem<T>, IItemName<T>, IItemApi<T>, IIntermediateObjectItem
	{
		private readonly List<IItemRelation<T>> _relations;
		protected readonly Uri _baseUrl;
		protected T _rootId;
		protected readonly Dictionary<string, IItemFieldValue<T>> _itemFieldValues;
		protected readonly Dictionary<T, IItem<T>> _childrenById;

		public ItemBase(T rootId, string baseUrl)
		{
			_childrenById = new Dictionary<T, IItem<T>>();
			_rootId = rootId;
			_baseUrl = new Uri(baseUrl);
			_relations = new List<IItemRelation<T>>();
			// Field names match regardless of case, so "Status" and "status" share one entry.
			_itemFieldValues = new Dictionary<string, IItemFieldValue<T>>(StringComparer.InvariantCultureIgnoreCase);
		}

		public IItemType<T> ItemType { get; set; }
		public virtual string Name { get; set; }
		public virtual string Description { get; set; }
		public IUser<T> CreatedBy { get; set; }
		public DateTime CreatedOn { get; set; }
		public IUser<T> ModifiedBy { get; set; }
		public DateTime ModifiedOn { get; set; }
		public string EaHyperlink { get; set; }
		public virtual string Uri { get; set; } = string.Empty;
		public ItemState State { get; set; }

		public virtual string DisplayName => string.Empty;

		public virtual string SortValue { get; set; } = string.Empty;


		public IEnumerable<IItem<T>> Children => _childrenById.Values;

		protected readonly object _lockChildren = new();

		public virtual void AddChild(IItem<T> item)
		{
			lock (_lockChildren)
			{
				// An Id that is already present gets the new object unless it is the same
				// instance, so children are never duplicated by Id.
				if (_childrenById.TryGetValue(item.Id, out var existing))
				{
					if (!ReferenceEquals(existing, item))
					{
						_childrenById[item.Id] = item;
					}
				}
				else
				{
					_childrenById.Add(item.Id, item);
				}
			}
		}

		public IEnumerable<IItemFieldValue<T>> FieldValues => _itemFieldValues.Values;
		public IItem<T> Parent { get; set; }

		/// <summary>
		/// Computed on every read by asking Parent for its Level and adding one, so a root returns
		/// 0 and a grandchild of a root returns 2.
		/// </summary>
		public int Level
		{
			get
			{
				if (Parent == null)
				{
					return 0;
				}
				return Parent.Level + 1;
			}
		}

		public IEnumerable<IItemRelation<T>> Relations => _relations;

		
		/// <summary>
		/// Stores the value's string form, or null for a null value, and replaces any earlier value
		/// with the same name. A field named documentKey, in any case, also sets Key.
		/// </summary>
		public virtual void AddFieldValue(string name, object value)
		{
			var fieldValue = new ItemFieldValue<T> { Name = name, Value = value?.ToString() };
			if (ItemType.TryGetFieldByName(name, out var field))
			{
				fieldValue.ItemTypeField = field;
			}
			_itemFieldValues[name] = fieldValue;
			if (name.Equals("documentKey", StringComparison.OrdinalIgnoreCase))
			{
				Key = value?.ToString();
			}
		}

		public bool TryGetFieldValue(string name, out IItemFieldValue<T> value)
		{
			return _itemFieldValues.TryGetValue(name, out value);
		}

		public void SetParent(IItem<T> parent)
		{
			Parent = parent;
			parent.AddChild(this);
		}

		public void AddRelation(IItemRelation<T> relation)
		{
			_relations.Add(relation);
		}

		public void RemoveRelation(string sourceKey, string targetKey, string relationShipTypeName)
		{
			// Only the first relation that matches all three strings is removed, and nothing
			// happens if none match.
			var index = _relations.FindIndex(0, r =>
				r.RelationshipTypeName == relationShipTypeName &&
				r.SourceKey == sourceKey &&
				r.TargetKey == targetKey);

			if (index > -1)
			{
				_relations.RemoveAt(index);
			}
		}

		/// <summary>
		/// Depth-first search using an explicit stack. Depth counts levels below this item, so
		/// depth 1 checks direct children only. This item itself is never returned, even when its
		/// Identifier matches.
		/// </summary>
		public IItem<T> SearchItemInTree(Identifier identifierToSearch, uint depth = uint.MaxValue)
		{
			var nodesToVisit = new Stack<(IItem<T> Node, uint Level, ImmutableHashSet<IItem<T>> Path)>();
			IItem<T> returnItem = null;
			nodesToVisit.Push((this, 0, ImmutableHashSet<IItem<T>>.Empty));

			while (nodesToVisit.Any())
			{
				var (current, currentLevel, path) = nodesToVisit.Pop();
				if (current == null || currentLevel > depth)
				{
					continue;
				}

				// Path holds the nodes between this item and the current node on the branch. A
				// node that reappears below itself is skipped, so a cycle in the tree cannot make
				// the search loop forever.
				if (path.Contains(current))
				{
					continue;
				}

				if (current.Identifier == identifierToSearch && ReferenceEquals(current, this) == false)
				{
					returnItem = current;
					break;
				}
				var newPath = path.Add(current);
				foreach (var child in current.Children)
				{
					if (child != null)
					{
						nodesToVisit.Push((child, currentLevel + 1, newPath));
					}
				}
			}
			return returnItem;
		}
	}
}

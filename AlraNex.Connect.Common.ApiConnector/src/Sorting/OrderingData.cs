/*
 * Collects flat id, owner and position entries and walks them as a tree from a single root. Each
 * owner's children are renumbered to consecutive positions.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MelteBex.UniqueMint.Extensions;

namespace AlraNex.Connect.Common.ApiConnector.Sorting
{
    public class OrderingData
    {
        [DebuggerDisplay("{Id} {Position} ({OwnerId}")]
        public class Item
        {
            public Item(string id, string? ownerId, int position)
            {
                Id = id;
                OwnerId = ownerId;
                Position = position;
            }

            public string Id { get; set; }
            public string? OwnerId { get; set; }
            public int Position { get; set; }
        }

        private readonly List<Item> _items = new List<Item>();

        public void Add(string id, string? ownerId, int position)
        {
            _items.Add(new Item(id, ownerId, position));
        }

        /// <summary>
        /// Sorts the owner's children by Position with Id as tie-break, renumbers them 0 to n-1 and
        /// returns them highest first. Example: b at 5, a at 2 and c at 2 become a=0, c=1, b=2 and
        /// are yielded as b, c, a.
        /// </summary>
        private IEnumerable<Item> GetOrderedByOwnerId(string? id)
        {
            var ordered = _items.Where(x => x.OwnerId == id).OrderBy(x => x.Position).ThenBy(x => x.Id).Select((item, index) => new Item(item.Id, item.OwnerId, index));
            return ordered.OrderByDescending(x => x.Position);
        }

        public IEnumerable<Item> GetOrderedWithPosition()
        {
            // The root is the first item whose OwnerId matches no item's Id, and its own position
            // is not renumbered. With no items, or no such item, the result is empty.
            var rootItem = _items.FirstOrDefault(x => !_items.Any(y => x.OwnerId == y.Id));
            if (rootItem != null)
            {
                return rootItem.Traverse(x => GetOrderedByOwnerId(x.Id));
            }
            return Enumerable.Empty<Item>();
        }
    }
}

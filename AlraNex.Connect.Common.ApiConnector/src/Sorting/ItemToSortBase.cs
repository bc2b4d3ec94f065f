/*
 * Base for one sortable tree item built from a write task. The constructor resolves the task's
 * internal object and owner guids to external ids of type T through the reader data. It derives
 * the category and name from the task's "Sort::" meta tags and takes the task's sort position.
 * ParentIdChanged, PreviousParentId and HasChanged are plain mutable state for callers and
 * subclasses to maintain, and SortPositionChanged is the hook each subclass implements.
 */
using System;
using System.Diagnostics;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Sorting
{
    [DebuggerDisplay("{Id} {Category}-{Name} {Position} ({ParentId}")]
    public abstract class ItemToSortBase<T>
    {
        #region Private Fields

        private int _position;
        private T? _id;
        private T? _parentId;
        private bool _parentIdChanged;
        private T? _previousParentId;
        private bool _hasChanged;
        private IWriteTask? _writeTask;

        #endregion

        #region constructors

        /// <summary>
        /// emptyId becomes Id or ParentId whenever InternalToExternalIds has no entry for the guid.
        /// ObjectGuid and OwnerGuid keep the internal guids even when the lookup fails, so an item
        /// stays identifiable without an external id.
        /// </summary>
        public ItemToSortBase(IWriteTask itemTask, IReaderData<T> readerData, T? emptyId)
        {
            WriteTask = itemTask;

            // Work with complete and consistent (!) internal LTC ids
            ObjectGuid = WriteTask.IntermediateObjectGuid.Id;
            if (readerData.InternalToExternalIds.TryGetValue(WriteTask.IntermediateObjectGuid.Id, out var id))
            {
                Id = id;
            }
            else
            {
                Id = emptyId;
            }

            OwnerGuid = WriteTask.IntermediateObjectOwnerGuid.Id;
            if (readerData.InternalToExternalIds.TryGetValue(WriteTask.IntermediateObjectOwnerGuid.Id,out var ownerId))
            {
                ParentId = ownerId;
            }
            else
            {
                ParentId = emptyId;
            }

            string? sortUmlType = WriteTask.MetaInfo.GetInfoTag("Sort::UmlType");
            // Enum.TryParse returns false for a null tag, so a missing tag falls through. The
            // "ea_Diagram" spelling maps to Diagram, and any other unparsable value becomes Class.
            if (Enum.TryParse(sortUmlType, out ItemEaCategory sortItemCategory))
            {
                Category = sortItemCategory;
            }
            else if (sortUmlType?.Equals("ea_Diagram") == true)
            {
                Category =  ItemEaCategory.Diagram;
            }
            else
            {
                Category = ItemEaCategory.Class;
            }

            string? sortName =  WriteTask.MetaInfo.GetInfoTag("Sort::Name");
            // Without a Sort::Name tag the name keeps the empty string from its initializer.
            if (sortName != null)
            {
                Name = sortName;
            }

            Position = WriteTask.MetaInfo.GetTaskSortPosition();
        }

        #endregion

        public ItemEaCategory Category { get; set; } = ItemEaCategory.Class;

        public string Name { get; set; } = string.Empty;

        public int Position
        {
            get => _position;
            set => _position = value;
        }

        public string? ObjectGuid { get; set; }

        public T? Id { get => _id; set => _id = value; }

        public T? ParentId { get => _parentId; set => _parentId = value; }

        public string? OwnerGuid { get; set; }

        public bool ParentIdChanged {
            get => _parentIdChanged;
            set => _parentIdChanged = value;
        }

        public T? PreviousParentId {
            get => _previousParentId;
            set => _previousParentId = value;
        }

        public bool HasChanged {
            get => _hasChanged;
            set => _hasChanged = value;
        }

        /// <summary>
        /// Assigned only in the constructor, so every constructed item holds the task it was built
        /// from despite the nullable type.
        /// </summary>
        public IWriteTask? WriteTask {
            get => _writeTask;
            private set => _writeTask = value;
        }

        /// <summary>
        /// Subclasses implement this; nothing in this class calls it.
        /// </summary>
        public abstract void SortPositionChanged();

        public override string ToString()
        {
            return $"{Id}-{Category}-{Position} ({ParentId}";
        }
    }
}

/*
 * Records a directed relation between two items by their keys, with a type name and a suspect flag
 * that are fixed at construction.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using System.Diagnostics;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("{RelationshipTypeName} - {SourceKey} -> {TargetKey} ({IsSuspect})")]
	public class ItemRelation<T> : ItemApi<T>, IItemRelation<T>
	{
		private readonly bool _suspect;
		private readonly string _relationShipTypeName;

		public ItemRelation(string sourceKey, string targetKey, bool isSuspect, string relationShipTypeName)
		{
			SourceKey = sourceKey;
			TargetKey = targetKey;
			_suspect = isSuspect;
			_relationShipTypeName = relationShipTypeName;
		}

		/// <summary>
		/// Subclasses may change these keys. ItemBase.RemoveRelation matches on them with an exact,
		/// case-sensitive comparison.
		/// </summary>
		public string SourceKey { get; protected set; }
		public string TargetKey { get; protected set; }

		public override string ApiType => "relationships";
		public bool IsSuspect => _suspect;
		public string RelationshipTypeName => _relationShipTypeName;
		public IItem<T> Source { get; set; }
		public IItem<T> Target { get; set; }

		/// <summary>
		/// The keys arrive first, and Source and Target are filled in later; this reports whether
		/// both have been set.
		/// </summary>
		public bool ItemsResolved => (Source != null && Target != null);
	}
}

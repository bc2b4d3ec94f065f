/*
 * Defines the contracts shared by REST connectors that synchronise an external item store with EA
 * model data, with the generic parameter T as the external id type throughout. A connector loads
 * items below a root EA guid into a tree of IItem nodes that carry types, fields, lookups,
 * relations and users. Readers and IReaderData keep a two-way mapping between external ids and
 * internal EA guid strings. Writers run write tasks, optionally as statistics-only runs, and
 * connectors report per-item outcomes through an event and an aggregate result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.RestApi.ApiCall;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace AlraNex.Connect.Common.ApiConnector.Contracts
{
	/// <summary>
	/// Numbers are explicit, so reordering members keeps each value; Unknown is 0, the default of
	/// an unassigned field.
	/// </summary>
	public enum FieldDataTypes
	{
		Unknown = 0,
		Integer = 1,
		Float = 2,
		String = 3,
		Lookup = 4,
		MultiLookup = 5,
		User = 6,
		Url = 7,
		DateTime = 8,
		Text = 9,
		Link = 10,
		Boolean = 11,
		Date = 12,
		Time = 13
	}

	/// <summary>
	/// Maps between external ids of type T and internal EA guid strings in both directions; the Try
	/// forms return false when no mapping exists.
	/// </summary>
	public interface IAdapterReader<T> : IModelReader
	{
		IIntermediateObject GetObjectByExternalId(T externalId);
		T GetExternalId(string internalId);
		bool TryGetExternalId(string internalId, out T externalId);
		string GetInternalEaGuid(T externalId);
		bool TryGetEaGuid(T externalId, out string internalId);
		string CreateGuid(T externalId);
		void MapExternalIdToEaGuid(T externalId, string internalId);
	}

	/// <summary>
	/// Non-generic connector surface for code that does not know the external id type;
	/// IApiConnector&lt;T&gt; extends it.
	/// </summary>
	public interface IApiConnector : IDisposable
	{
		IApiSetting Settings { get; }
		IApiCallLimiter CallLimiter { get; }
		Task<ValidationResult> ValidateCredentialsAsync(CancellationToken token = default);
		/// <summary>
		/// readerSteps is unsigned, so callers cannot pass a negative step count; both the blocking
		/// and async loads default it to 0.
		/// </summary>
		IConnectorProgress LoadAllData(string rootEaGuid, uint readerSteps = 0, CancellationToken cancellationToken = default);
		Task<IConnectorProgress> LoadAllDataAsync(string rootEaGuid, uint readerSteps = 0, CancellationToken cancellationToken = default);
		/// <summary>
		/// The returned transaction is IDisposable, so a using block disposes it after Commit or
		/// RollBack.
		/// </summary>
		IApiConnectorTransaction BeginTransaction();

		string GetDebuggingData();
	}
	public interface IApiConnectorTransaction : IDisposable
	{
		void Commit();
		void RollBack();
	}

	public interface IApiConnectorWriter : IAsyncWriteAdapter
	{
		/// <summary>
		/// Specifies whether a "Dry Run" should be executed, so no changes are stored.
		/// </summary>
		public bool IsStatisticsRun { get; set; }

		/// <summary>
		/// Specifies whether the order affecting tasks (delete, sort, hierarchy changes) should be collected / executed
		/// </summary>
		public ApiConnector.Sorting.OrderingData OrderingData { get; set; }
		/// <summary>
		/// Both forms take the same sequence of write tasks; the async form must be awaited for its
		/// failures to reach the caller.
		/// </summary>
		void ExecuteTask(System.Collections.Generic.IEnumerable<IWriteTask> writeTasks);
		Task ExecuteTaskAsync(System.Collections.Generic.IEnumerable<IWriteTask> tasks);
	}

	/// <summary>
	/// Generic connector: gives access to the loaded item tree, item types and lookups, writes
	/// prepared tasks back and holds further connectors keyed by their root id.
	/// </summary>
	public interface IApiConnector<T> : IApiConnector, IDisposable
	{
		AlraNex.Connect.Common.Authentication.Contracts.IAuthenticationProvider AuthenticationProvider { get; }

		string BaseUri { get; }

		IItem<T> RootItem { get; }
		T RootId { get; }

		IEnumerable<IItem<T>> AllItems { get; }

		IEnumerable<IItem<T>> GetItemsByParentId(T parentId);

		/// <summary>
		/// Items can be found by external id or by string key, each in blocking, async and Try
		/// forms; only the Try forms report absence through a bool result.
		/// </summary>
		IItem<T> GetItemById(T id, CancellationToken cancellationToken);
		IItem<T> GetItemByKey(string key, CancellationToken cancellationToken);
		Task<IItem<T>> GetItemByKeyAsync(string key, CancellationToken cancellationToken);
		Task<IItem<T>> GetItemByIdAsync(T id, CancellationToken cancellationToken);
		bool TryGetItemByKey(string key, out IItem<T> item);
		bool TryGetItemById(T Id, out IItem<T> item);

		bool TryGetItemTypeById(T id, out IItemType<T> itemType);

		bool TryGetItemTypeByName(string name, out IItemType<T> itemType);

		/// <summary>
		/// The sync calls receive the reader data, whose dictionaries map external ids to EA guids
		/// and back.
		/// </summary>
		Task SyncReferencesAsync(IEnumerable<IWriteTask> task, IReaderData<T> readerData, CancellationToken cancellationToken);

		Task SyncWriteTasksAsync(Writer.PreparedWriteTasks preparedTasks, IReaderData<T> readerData, CancellationToken token = default);
		Task SyncSortAndHierarchyAsync(CancellationToken token = default);
		Task<IProject<T>[]> GetProjectsAsync(CancellationToken cancellationToken = default);
		Task<IProjectComponent<T>[]> GetProjectComponentsAsync(T rootId, CancellationToken cancellationToken = default);
		/// <summary>
		/// Child connectors are stored per root id and enumerated through ApiConnectors.
		/// </summary>
		bool TryGetApiConnector(T rootId, out IApiConnector<T> apiConnector);
		bool TryAddApiConnector(T rootId, IApiConnector<T> apiConnector);
		IEnumerable<IApiConnector<T>> ApiConnectors { get; }
		/// <summary>
		/// AddSyncResult takes one per-item result, and OnSyncResultAdded carries the same result
		/// type to subscribers.
		/// </summary>
		event EventHandler<Models.ISyncItemResult<T>> OnSyncResultAdded;
		void AddSyncResult(Models.ISyncItemResult<T> syncResult);
		ExternalSyncResult SynchronisationResult { get; }

		Task CalculateStatisticsForSortingAsync(Writer.PreparedWriteTasks preparedTasks, IReaderData<T> readerData, CancellationToken token);
		Task<IReadOnlyDictionary<string, IItemType<T>>> GetItemTypesAsync(CancellationToken cancellationToken);
		/// <summary>
		/// Maps the external id of a lookup field to a set of value strings.
		/// </summary>
		Task<IReadOnlyDictionary<T, HashSet<string>>> GetLookupFieldsWithValuesAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Description parsers are registered and fetched per external id, one parser for each id.
		/// </summary>
		void AddDescriptionParsersByExternalId(T externalId, Description.IDescriptionParser descriptionParser);

		bool TryGetDescriptionParsersByExternalId(T externalId, out Description.IDescriptionParser descriptionParser);
		Task<Result<HashSet<string>>> GetAllLinkRolesAsync(CancellationToken cancellationToken);

		EALinkGenerator EALinkGenerator { get; }

		void AddItemWhichNeedsEalinkUpdate(T externalId);

		IEnumerable<T> ItemsWhichNeedEalinkUpdate { get; }
		/// <summary>
		/// T? on an unconstrained T is only a nullability annotation, so for an int id the return
		/// type is plain int, not int?; throwException defaults to false.
		/// </summary>
		Task<T?> FindItemExternalIdByGuidAsync(string referenceTargetGuid, CancellationToken cancellationToken, bool throwException = false);
	}

	/// <summary>
	/// Adds access to the reader data and the connector, plus an async form of the id mapping.
	/// </summary>
	public interface IApiReader<T> : IAdapterReader<T>
	{
		// ModelReader
		IReaderData<T> GetReaderData();
		IApiConnector<T> GetApiConnector();
		Task MapExternalIdToEaGuidAsync(T externalId, string internalId);
	}

	/// <summary>
	/// Bridge from an API item to intermediate model data built through an
	/// IntermediateObjectBuilder; overrideIdentifier defaults to null.
	/// </summary>
	public interface IIntermediateObjectItem
	{
		Identifier Identifier { get; }

		bool OriginatesFromEa { get; }

		IntermediateObjectBuilder CreateIntermediateObjectBuilder(Identifier overrideIdentifier = null);
	}

	/// <summary>
	/// Base of most API entities: a settable Id of type T, an API type name and a string Key, which
	/// match the connector's two lookup paths.
	/// </summary>
	public interface IItemApi<T>
	{
		T Id { get; set; }
		string ApiType { get; }
		string Key { get; }
	}

	public interface IItemFieldValue<T>
	{
		IItemField<T> ItemTypeField { get; set; }
		string Name { get; set; }
		object Value { get; set; }
	}

	/// <summary>
	/// A field has three names, Name from IItemName, Label and ServerName; IItemType offers
	/// separate lookups by Name and by ServerName.
	/// </summary>
	public interface IItemField<T> : IItemName<T>
	{
		FieldDataTypes FieldType { get; set; }
		string Label { get; set; }
		bool ReadOnly { get; set; }
		bool Required { get; set; }
		bool Synchronize { get; set; }
		T LookupTypeId { get; set; }
		string FieldTypeName { get; set; }
		string ServerName { get; set; }
	}

	/// <summary>
	/// Lookup field that holds its own values, with the same lookup members as ILookupType.
	/// </summary>
	public interface IItemLookupField<TKey, TLookupValue> : IItemField<TKey>
	{
		IEnumerable<ILookupValue<TKey, TLookupValue>> Lookups { get; }
		void AddValue(ILookupValue<TKey, TLookupValue> lookupValue);
		bool TryGetValue(TKey id, out ILookupValue<TKey, TLookupValue> lookupValue);
	}

	public interface IItemName<T> : IItemApi<T>
	{
		string Name { get; }
	}

	/// <summary>
	/// Endpoints are given both as string keys and as Source and Target items; IItem.RemoveRelation
	/// matches on source key, target key and relationship type name.
	/// </summary>
	public interface IItemRelation<T> : IItemApi<T>
	{
		string SourceKey { get; }
		string TargetKey { get; }
		bool IsSuspect { get; }
		string RelationshipTypeName { get; }
		IItem<T> Source { get; set; }
		IItem<T> Target { get; set; }

		bool ItemsResolved { get; }
	}

	/// <summary>
	/// The Try lookups search fields by id, by Name or by ServerName and return false when nothing
	/// matches.
	/// </summary>
	public interface IItemType<T> : IItemName<T>
	{
		string Description { get; set; }
		string Display { get; set; }
		IEnumerable<IItemField<T>> Fields { get; }
		bool IsSystem { get; set; }
		void AddField(IItemField<T> field);
		void AddOrUpdateField(IItemField<T> field);
		void AddFields(IEnumerable<IItemField<T>> values);
		bool TryGetFieldById(T id, out IItemField<T> field);
		bool TryGetFieldByName(string name, out IItemField<T> field);
		bool TryGetFieldByServerName(string name, out IItemField<T> field);
	}

	public interface IItemUserAndDate<T>
	{
		IUser<T> CreatedBy { get; set; }
		DateTime CreatedOn { get; set; }
		IUser<T> ModifiedBy { get; set; }
		DateTime ModifiedOn { get; set; }
	}

	// The REST CP "workitem" and CS "module" have nearly all attributes in common (although CS name differs from workitemUri)!
	// BUT: In the UI the modification call is different for workitem and module. So we decided to create different C type for modules!
	public interface IItem<T> : IItemName<T>, IItemUserAndDate<T>, IIntermediateObjectItem
	{
		/// <summary>
		/// The depth within the tree, beginning at 1 for the root element of the structure.
		/// </summary>
		/// <remarks>The reason for the start at one is the definition of "Relative Nesting Level Value" in https://datatracker.ietf.org/doc/html/rfc9485#section-3.3.1. In the future this might be used at other places as well.</remarks>
		public int Level { get; }

		/// <summary>
		/// Uri, DisplayName and SortValue are read-only, while Description and ItemType can be
		/// reassigned after loading.
		/// </summary>
		string Uri { get; }
		string Description { get; set; }
		string DisplayName { get; }
		string SortValue { get; }

		/// <remarks>Deleted items are not available via this method!</remarks>
		IEnumerable<IItem<T>> Children { get; }

		ItemState State { get; }
		IEnumerable<IItemRelation<T>> Relations { get; }
		IEnumerable<IItemFieldValue<T>> FieldValues { get; }
		IItemType<T> ItemType { get; set; }
		/// <summary>
		/// Parent, Children, AddChild and SetParent form the item tree; with Level starting at 1
		/// for the root, a direct child of the root is at Level 2.
		/// </summary>
		IItem<T> Parent { get; }
		void AddChild(IItem<T> item);
		void SetParent(IItem<T> parent);
		void AddFieldValue(string name, object value);
		bool TryGetFieldValue(string name, out IItemFieldValue<T> value);
		void AddRelation(IItemRelation<T> relation);
		void RemoveRelation(string sourceKey, string targetKey, string relationShipTypeName);
		/// <summary>
		/// depth defaults to uint.MaxValue, the largest value the parameter can take.
		/// </summary>
		IItem<T> SearchItemInTree(Identifier identifierToSearch, uint depth = uint.MaxValue);
	}

	public interface ILookupType<TKey, TLookupValue> : IItemName<TKey>
	{
		IEnumerable<ILookupValue<TKey, TLookupValue>> Lookups { get; }
		void AddValue(ILookupValue<TKey, TLookupValue> lookupValue);
		bool TryGetValue(TKey id, out ILookupValue<TKey, TLookupValue> lookupValue);
	}

	public interface ILookupValue<TKey, TLookupValue> : IItemApi<TKey>
	{
		TLookupValue Value { get; set; }
		bool IsDefault { get; set; }
	}

	/// <summary>
	/// A progress step that can nest: AddSubStep returns a child step, and SetProgress takes a step
	/// index and a total count rather than a percentage.
	/// </summary>
	public interface IProgressDetailStep : IDisposable
	{
		string Text { get; set; }
		bool IsSelected { get; set; }

		double Min { get; }
		double Max { get; }
		double Progress { get; }

		string ProgressText { get; }

		bool IsIndeterminate { get; set; }

		bool IsActive { get; }

		bool IsDone { get; }

		DateTime? FinishedAt { get; }

		event EventHandler ProgressChangedEvent;

		void SetProgress(int stepIndex, int totalCount);

		IProgressDetailStep AddSubStep(string text);

		int IndentLevel { get; set; }
	}

	public interface IProjectComponent<T>
	{
		T Id { get; }
		T ParentId { get; }
		string Name { get; }
		string Type { get; }
		string DisplayName { get; }
		bool IsActive { get; }
	}

	public interface IProject<T>
	{
		T Id { get; }
		string Name { get; }
		string Url { get; }
		string DisplayName { get; }
		bool IsActive { get; }
	}

	/// <summary>
	/// Both dictionaries are read-only views, so new pairs go through MapExternalIdToEaGuid or its
	/// async form.
	/// </summary>
	public interface IReaderData<T>
	{
		string RootEAGuid { get; }
		void MapExternalIdToEaGuid(T externalId, string internalId);
		Task MapExternalIdToEaGuidAsync(T externalId, string internalId);
		IReadOnlyDictionary<T, string> ExternalToInternalIds { get; }
		IReadOnlyDictionary<string, T> InternalToExternalIds { get; }
		IApiConnector<T> ApiConnector { get; }
	}

	public interface IRelationType<T> : IItemName<T>
	{
		bool IsDefault { get; set; }
	}

	public interface IUser<T> : IItemApi<T>
	{
		string UserName { get; }
		string LastName { get; }
		string FirstName { get; }
		string FullName { get; }
		string Email { get; }
	}

	/// <summary>
	/// Unchanged is 0 and therefore the default of an unset state.
	/// </summary>
	public enum ItemState
	{
		Unchanged,
		Obsolete
	}

	/// <summary>
	/// DataLoaded is 0 and therefore the default of an unset result.
	/// </summary>
	public enum LoadResult
	{
		DataLoaded,
		Unchanged
	}
}

/*
 * Records the outcome of one sync operation on an item: the operation, its result, the item's id,
 * name, type and guid, an optional message and URI, and the creation time. The constructors chain,
 * each calling a shorter one and then setting more fields. The four-argument one therefore always
 * runs first and sets item type, result, message, operation and timestamp.
 */
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Models;

using MelteBex.UniqueMint.Contracts.Extensions;

using System;

namespace AlraNex.Connect.Common.ApiConnector;
public class SyncItemResult<T> : ISyncItemResult<T>
{
    private T _id;
    private string? _name = string.Empty;
    private string _itemType = string.Empty;
    private string? _eaGuid = string.Empty;
    private SyncOperation _operation;
    private SyncResult _result;
    private string? _operationMessage = string.Empty;
    private string? _uri = string.Empty;
    private readonly DateTime _syncDate;

    #region Constructors

    /// <inheritdoc/>
    public SyncItemResult(
            string itemType,
            string operationMessage,
            SyncOperation operation,
            SyncResult result)
    {
        // Id starts as the default of T, such as 0 for int or null for reference types, until a
        // longer overload assigns it.
        Id = default!;
        Name = string.Empty;
        ItemType = itemType;
        Result = result;
        OperationMessage = operationMessage;
        Operation = operation;
        // Local time, not UTC, taken once at construction; SyncDate has no setter.
        _syncDate = DateTime.Now;
    }

    /// <inheritdoc/>
    public SyncItemResult(
        string eaGuid,
        string itemType,
        string operationMessage,
        SyncOperation operation,
        SyncResult result)
        : this(itemType, operationMessage, operation, result)
    {
        EaGuid = eaGuid;
    }

    /// <inheritdoc/>
    public SyncItemResult(T id,
        string eaGuid,
        string itemName,
        string itemType,
        SyncOperation operation,
        SyncResult result) : this(itemType, string.Empty, operation, result)
    {
        Id = id;
        Name = itemName;
        EaGuid = eaGuid;
    }

    /// <inheritdoc />
    public SyncItemResult(T id, string eaGuid, string itemName, string itemType, string operationMessage, SyncOperation operation, SyncResult result)
     : this(id, eaGuid, itemName, itemType, operation, result)
    {
        OperationMessage = operationMessage;
    }

    #endregion

    #region Properties
    /// <inheritdoc/>
    public T Id
    {
        get => _id;
        set => _id = value;
    }

    /// <inheritdoc/>
    public string? Name
    {
        get => _name;
        set => _name = value;
    }

    /// <inheritdoc/>
    public string ItemType
    {
        get => _itemType;
        set => _itemType = value;
    }

    /// <inheritdoc/>
    public string? EaGuid
    {
        get => _eaGuid;
        set => _eaGuid = value;
    }

    /// <inheritdoc/>
    public SyncOperation Operation
    {
        get => _operation;
        set => _operation = value;
    }

    /// <inheritdoc/>
    public SyncResult Result
    {
        get => _result;
        set => _result = value;
    }

    /// <inheritdoc/>
    public string? OperationMessage
    {
        get => _operationMessage;
        set => _operationMessage = value;
    }

    /// <inheritdoc/>
    public string? Uri
    {
        get => _uri;
        set => _uri = value;
    }

    public DateTime SyncDate
    {
        get => _syncDate;
    }
    #endregion

    #region Methods
    public override string ToString() => StringExtensions.JoinNonEmpty(": ", $"{Result} - {Operation} '{Name}' [{EaGuid}, {ItemType}, {Id}]", OperationMessage);

    #endregion
}

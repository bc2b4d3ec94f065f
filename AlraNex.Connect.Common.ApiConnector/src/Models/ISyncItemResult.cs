// ReSharper disable InconsistentNaming

namespace AlraNex.Connect.Common.ApiConnector.Models;

/// <summary>
/// T sets the type of Id only, and SyncDate has no setter, so each implementation fills it itself.
/// </summary>
public interface ISyncItemResult<T>
{
    string EaGuid { get; set; }

    T Id { get; set; }

    string ItemType { get; set; }

    string Name { get; set; }

    string Uri { get; set; }

    SyncOperation Operation { get; set; }

    string OperationMessage { get; set; }

    SyncResult Result { get; set; }

    DateTime SyncDate { get; }

}

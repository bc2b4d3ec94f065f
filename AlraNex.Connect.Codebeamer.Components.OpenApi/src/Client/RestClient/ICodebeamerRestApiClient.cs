/*
 * Declares the asynchronous client contract for a REST service covering users and project roles,
 * streams and projects, trackers with their fields and permissions, tracker item locks, children,
 * queries and field updates. Every member returns a Task and takes an optional CancellationToken,
 * and many also take a throwException flag that defaults to false. Lock, unlock and field updates
 * report their outcome as a success flag paired with a message string.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;

public interface ICodebeamerRestApiClient
{
    Task<UserPageList<UserItem>> GetUsersAsync(bool throwException = false, CancellationToken cancellationToken = default);

    Task<UserItem> GetUserAsync(string userName, bool throwException = false, CancellationToken cancellationToken = default);

    Task<UserRoles> GetUserRolesAsync(int projectId, int userId, bool throwException = false, CancellationToken cancellationToken = default);

    Task<StreamItem[]> GetStreamsAsync(CancellationToken cancellationToken = default);

    Task<StreamItem[]> GetStreamsByProjectByAsync(int projectId, CancellationToken cancellationToken = default);

    Task<ProjectItem[]> GetProjectsByStreamAsync(int streamId, CancellationToken cancellationToken = default);

    /// <summary>
    /// workingSetId defaults to null and flattenTree to false, so the shortest call passes only the
    /// project id.
    /// </summary>
    Task<TrackerTreeItem[]> GetTrackerTreeByProjectAndWorkingSetIdAsync(int projectId, int? workingSetId = null, bool flattenTree = false,
        CancellationToken cancellationToken = default);

    Task<StreamTrackerVariant> GetTrackerByStreamAsync(int trackerId, int streamId, CancellationToken cancellationToken = default);

    Task<Tracker> GetTrackerAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default);

    Task<TrackerReference[]> GetTrackerIdsByProjectIdAsync(int projectId, CancellationToken cancellationToken = default);

    /// <summary>
    /// A HashSet result holds each tracker id at most once, so callers can test membership
    /// directly.
    /// </summary>
    Task<HashSet<int>> GetTrackersWithSpecificFieldAsync(int projectId, string fieldName, CancellationToken cancellationToken = default);
    
    Task<TrackerField[]> GetTrackerFieldsAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// The nullable result means callers must handle the case where no project id is returned.
    /// </summary>
    Task<int?> GetTrackerProjectIdAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default);

    Task<TrackerPermissions> GetTrackerPermissionsAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the existence flag and the lock details together as one tuple rather than as a
    /// single nullable object.
    /// </summary>
    Task<(bool exists, LockInfo lockInfo)> GetLockInfoAsync(int trackerItemId, bool throwException = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// The lock length is passed as a TimeSpan, and the tuple element name systeMessage is part of
    /// the contract as spelled.
    /// </summary>
    Task<(bool success, string systeMessage)> LockAsync(int trackerItemId, TimeSpan lockDuration, bool throwException = false, CancellationToken cancellationToken = default);

    Task<(bool success, string systeMessage)> UnLockAsync(int trackerItemId, bool throwException = false, CancellationToken cancellationToken = default);

    Task<List<ItemChildren>> GetTrackerItemChildrenAsync(int trackerItemId, bool throwException = false, CancellationToken cancellationToken = default);

    Task<List<ItemChildren>> GetTrackerChildrenAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default);

    Task<List<SearchedItem>> QueryTrackerItemsAsync(string query, int? baselineId = null, bool throwException = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// The parameter type is fully qualified, so it binds to the Model namespace's
    /// UpdateTrackerItemField whatever the other imported namespaces contain.
    /// </summary>
    Task<(bool success, string message)> UpdateFieldValuesAsync(int trackerItemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemField updateTrackerItemField, bool throwException = false, CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike most members, this existence check takes no throwException flag and yields only a
    /// bool.
    /// </summary>
    Task<bool> TrackerItemExistsAsync(int trackerItemId, CancellationToken cancellationToken = default);
 }

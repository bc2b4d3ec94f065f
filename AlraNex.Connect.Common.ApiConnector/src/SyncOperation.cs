/*
 * Lists the kinds of sync operation and the possible outcomes of syncing one item.
 */
namespace AlraNex.Connect.Common.ApiConnector
{
	public enum SyncOperation
	{
		Create, Update, Delete, Read
	}

	public enum SyncResult
	{
		None,
		Success,
		IsLocked,
		Error,
		Warning,
		Invalid,
		NoPermissions,
		FieldWritePermissions
	}
}

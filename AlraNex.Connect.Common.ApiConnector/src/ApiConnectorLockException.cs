/*
 * Carries the sync results of locked items with the fixed message "Items are locked", so a caller
 * catching it can see which items were affected.
 */
using System.Collections.Generic;
using AlraNex.Connect.Common.ApiConnector.Models;

namespace AlraNex.Connect.Common.ApiConnector
{
	/// <summary>
	/// Exception type that represents lock exceptions
	/// </summary>
	/// <typeparam name="T">Item type</typeparam>
	public class ApiConnectorLockException<T> : System.Exception
	{
		private System.Collections.Generic.IEnumerable<SyncItemResult<T>> _lockedItems;
		public System.Collections.Generic.IEnumerable<SyncItemResult<T>> LockedItems
		{
			get 
			{
				return this._lockedItems;
			}
			set
			{
				_lockedItems = value;
			}
		}

		/// <summary>
		/// The message is always the same; lockedItems is stored as passed, with no null check.
		/// </summary>
		public ApiConnectorLockException(IEnumerable<SyncItemResult<T>> lockedItems): base("Items are locked")
		{
			LockedItems = lockedItems;
		}
	}
}

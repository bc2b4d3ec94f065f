/*
 * Tracks commit or rollback intent in a flag that defaults to rollback. Subclasses get one hook,
 * DisposeTransaction, which runs on the first Dispose call.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector
{
    /// <summary>
    /// Base class that performs transactions
    /// </summary>
    public class ApiConnectorTransaction : IApiConnectorTransaction, System.IDisposable
	{
		/// <summary>
		/// Starts true, so unless Commit was called the flag still reads rollback when
		/// DisposeTransaction runs.
		/// </summary>
		protected bool _rollBack = true;

		public virtual void Commit()
		{
			_rollBack = false;
		}

		public virtual void RollBack()
		{
			_rollBack = true;
		}

		#region IDisposable Members

    private bool _disposed = false;
		protected virtual void DisposeTransaction()
		{
		}

		/// <summary>
		/// The _disposed guard makes repeated Dispose calls run DisposeTransaction only once.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (disposing)
				{
					// dispose managed resources
					DisposeTransaction();
				}

				_disposed = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	
		#endregion
	}
}

namespace AlraNex.Connect.Common.ApiConnector
{
	/// <summary>
	/// Outcome of an operation; Message may be empty on success.
	/// </summary>
	public interface IResult
	{
		/// <summary>
		/// Gets value indicating whether this instance is ok or not.
		/// </summary>
		/// <value><c>true</c> if this is ok; otherwise, <c>false</c>.</value>
		bool IsOk { get; }
		/// <summary>
		/// Details, optional.
		/// </summary>
		string Message { get; }
	}
}

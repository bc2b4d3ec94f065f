namespace AlraNex.Connect.Common.ApiConnector
{
	/// <summary>
	/// Defines the ISyncIssueResolver interface.
	/// </summary>
	/// <typeparam name="TExternalId">The type of the external identifier.</typeparam>
	public interface ISyncIssueResolver<TExternalId>
	{ 
		/// <summary>
		/// Sync issue resolver : Multiple workitems have the same Enterprise Architect guid
		/// </summary>
		/// <param name="eaGuid">the Enterprise Architect guid</param>
		/// <param name="existingIds">the list of existing ids</param>
		/// <returns><value>true</value> if sync resolution should continue;<value>false</value> otherwise</returns>
		bool ContinueOnDuplicateGuids(string eaGuid, TExternalId[] existingIds);
	}
}

namespace AlraNex.Connect.Common.ApiConnector
{
	/// <summary>
	/// These values need to be kept in sync with the Enterprise Architect UI values!
	/// </summary>
	public static class ConnectorStringConstants
	{
		/// <summary>
		/// The names must match the field names the modelling tool's UI uses, or the mapping is
		/// lost.
		/// </summary>
		public const string ea_guid = "ea_guid";
		public const string my_uml_type = "my_uml_type";
		public const string DiagramModifiedField = "_DiagramModified";
	}
}

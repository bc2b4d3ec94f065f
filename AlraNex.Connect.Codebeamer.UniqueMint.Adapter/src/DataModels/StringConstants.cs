/*
 * Gathers the fixed strings the adapter shares: a marker for data made by the conversion, a tag
 * name, a key prefix and the key names used for item properties. Every member is a const, so its
 * value is compiled into each assembly that uses it, and a changed value only reaches a caller
 * when that caller is rebuilt.
 */
namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.DataModels
{
	public static class StringConstants
	{
		public const string CreatedByIdentifier = "CreatedByCodeBeamerConversion";
		/// <summary>
		/// The value matches the member name, so this key is looked up by the exact text "CB".
		/// </summary>
		public const string CB = "CB";
		public const string ExternalTypeTag = "CbType";
		/// <summary>
		/// Ends in an underscore so that another string can be appended to form a key.
		/// </summary>
		public const string FieldReferencePrefix = "FieldReference_";

		/// <summary>
		/// These two are lower-case in both name and value, unlike the keys below, and the string
		/// is what counts when comparing.
		/// </summary>
		public const string cb_id = "cb_id";
		public const string branchedFromId = "branchedFromId";

		/// <summary>
		/// Each value here equals its member name, so renaming a member does not change the stored
		/// key, but changing a value does.
		/// </summary>
		public const string Id = "Id";
		public const string Name = "Name";
		public const string Uri = "Uri";
		public const string Description = "Description";
		public const string DescriptionFormat = "DescriptionFormat";
		public const string Project = "Project";
		public const string Exception = "Exception";
		public const string Message = "Message";
		public const string Version = "Version";
		public const string StoryPoints = "StoryPoints";
		public const string ModifiedAt = "ModifiedAt";
		public const string Modifier = "Modifier";
		public const string Parent = "Parent";
		public const string CreatedAt = "CreatedAt";
		public const string Type = "Type";
		public const string Deleted = "Deleted";
		public const string Closed = "Closed";
		public const string ClosedAt = "ClosedAt";
		public const string SubmittedAt = "SubmittedAt";
		public const string Submitter = "Submitter";
		public const string AssignedAt = "AssignedAt";
		public const string AssignedTo = "AssignedTo";
		public const string Versions = "Versions";
		public const string Status = "Status";
		public const string Priority = "Priority";
		public const string Tracker = "Tracker";
		public const string TypeName = "TypeName";
		public const string Categories = "Categories";
		public const string Ordinal = "Ordinal";
		public const string CreatedBy = "CreatedBy";
		public const string CommentFormat = "CommentFormat";
		public const string Comment = "Comment";
		public const string Attachments = "Attachments";
		public const string Size = "Size";
		public const string Md5 = "Md5";
		/// <summary>
		/// DescFormat and DescriptionFormat, like Md5 and FileMD5, are distinct strings, so using
		/// one in place of the other names a different key.
		/// </summary>
		public const string DescFormat = "DescFormat";
		public const string FileSize = "FileSize";
		public const string FileMD5 = "FileMD5";
		public const string Markup = "Markup";
		public const string Owner = "Owner";
		public const string LastModifiedAt = "LastModifiedAt";
		public const string LastModifiedBy = "LastModifiedBy";
		public const string Children = "Children";
		public const string TrackerItem = "TrackerItem";
	}
}

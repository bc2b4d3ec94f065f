using System.Diagnostics;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Extensions;
using Nito.AsyncEx;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models
{
	[DebuggerDisplay("Id: {Id}, UserName: {UserName}")]
	public class CodebeamerUser : IUser<int>, IItemApi<int>
	{
		private int _id;
		private string _emailAddress = string.Empty;
		private string _username = string.Empty;
		private string _lastname = string.Empty;
		private string _firstname = string.Empty;

		public CodebeamerUser()
		{

		}

		public CodebeamerUser(UserReference reference)
		{
			// Only Id, UserName and Email come from the reference; LastName and FirstName stay
			// empty, so FullName reads ", " for such users.
			Id = reference.Id;
			UserName = reference.Name.FromStringPool(true);
			Email = reference.Email.FromStringPool(true);
		}

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Key => Id.ToString();


		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName
		{
			get
			{
				return _username;
			}
			set
			{
				_username = value;
			}
		}

		/// <summary>
		/// Gets or sets the last name.
		/// </summary>
		/// <value>The last name.</value>
		public string LastName
		{
			get
			{
				return _lastname;
			}
			set
			{
				_lastname = value;
			}
		}

		/// <summary>
		/// Gets or sets the first name.
		/// </summary>
		/// <value>The first name.</value>
		public string FirstName
		{
			get
			{
				return _firstname;
			}
			set
			{
				_firstname = value;
			}
		}

		/// <summary>
		/// Formatted as "last, first", e.g. "Smith, Ann"; with either part empty the comma and
		/// space are still written.
		/// </summary>
		public string FullName => $"{LastName}, {FirstName}";

		/// <summary>
		/// Gets or sets the email.
		/// </summary>
		/// <value>The email.</value>
		public string Email
		{
			get
			{
				return _emailAddress;
			}
			set
			{
				_emailAddress = value;
			}
		}

		public string ApiType => "users";
	}

	/// <summary>
	/// Process-wide cache so that each user id maps to a single shared CodebeamerUser instance.
	/// </summary>
	public static class CodebeamerUserManager
	{
		private static Dictionary<int, CodebeamerUser> _users = new Dictionary<int, CodebeamerUser>();
		private static AsyncLock MyAsyncLock = new AsyncLock();

		/// <summary>
		/// The first reference seen for an id wins; later calls with the same id return the cached
		/// user unchanged, even if name or email differ.
		/// </summary>
		public static CodebeamerUser GetOrAddUser(UserReference reference)
		{
			CodebeamerUser user = null;

			// The synchronous Lock is taken, so callers block rather than await; every access to
			// _users must go through this lock because Dictionary is not thread-safe.
			using (MyAsyncLock.Lock())
			{
				if (!_users.TryGetValue(reference.Id, out user))
				{
					user = new CodebeamerUser(reference);
					_users.Add(reference.Id, user);
				}
			}

			return user;
		}

		/// <summary>
		/// Shared instance for "no user"; callers get the same object each time, so changing its
		/// properties affects every holder.
		/// </summary>
		private static readonly CodebeamerUser emptyUser = new CodebeamerUser();
		public static CodebeamerUser EmptyUser { get => emptyUser; }
	}

	[Serializable]
	// Important: This attribute is NOT inherited from Exception, and MUST be specified 
	// otherwise serialization will fail with a SerializationException stating that
	// "Type X in Assembly Y is not marked as serializable."
	internal class FieldValueNotFoundException : Exception
	{
		public FieldValueNotFoundException()
		{
		}

		public FieldValueNotFoundException(string message) : base(message)
		{
		}

		public FieldValueNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}

		protected FieldValueNotFoundException(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}

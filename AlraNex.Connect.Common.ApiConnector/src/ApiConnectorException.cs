using System;
using NLog;

namespace AlraNex.Connect.Common.ApiConnector
{
	/// <summary>
	/// Custom exception that represents API Connector specific exceptions.
	/// </summary>
	public class ApiConnectorException : Exception
	{
		/// <summary>
		/// Every constructor except the parameterless one writes the message to this logger, so
		/// creating the exception logs it even if it is later caught.
		/// </summary>
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		private string _itemUri;
		/// <summary>
		/// URI of the existing item, can be <c>NULL</c>
		/// </summary>
		public string ItemUri
		{
			get 
			{
				return _itemUri;
			}
			set
			{
				_itemUri = value;
			}
		}

		private Uri _additionalInfoLink;
		/// <summary>
		/// Additional info link that represents the description/source with additional details on the exception, can be <c>NULL</c>
		/// </summary>
		public Uri AdditoinalInfoLink
		{
			get 
			{
				return _additionalInfoLink;
			}
			set
			{
				_additionalInfoLink = value;
			}
		}

		/// <summary>
		/// The parameterless constructor logs nothing and leaves the message at the base default.
		/// </summary>
		public ApiConnectorException() { }
		public ApiConnectorException(string message) : base(message)
		{
			logger.Error("ApiConnectorException: " + message);
		}

		/// <summary>
		/// Chains to the message-only constructor, so the error is logged once before the link is
		/// stored.
		/// </summary>
		public ApiConnectorException(string message, Uri additionalInfoLink) : this(message)
		{
			AdditoinalInfoLink = additionalInfoLink;
		}

		public ApiConnectorException(string itemUri, string message) : base(message)
		{
			ItemUri = itemUri;
			logger.Error($"ApiConnectorException: {message} ({itemUri})");
		}

		/// <summary>
		/// Chains to the item-URI constructor, which already logs and sets ItemUri; the link is not
		/// part of the logged text.
		/// </summary>
		public ApiConnectorException(string itemUri, string message, Uri additionalInfoLink) : this(itemUri, message)
		{
			ItemUri = itemUri;
			AdditoinalInfoLink = additionalInfoLink;
		}

		public ApiConnectorException(string message, System.Exception innerException)
            : base(message, innerException)
		{
			logger.Error(innerException, "ApiConnectorException: " + message);
		}

		public ApiConnectorException(string itemUri, string message, System.Exception innerException)
            : base(message, innerException)
		{
			ItemUri = itemUri;
			logger.Error(innerException, $"ApiConnectorException: {message} ({itemUri})");
		}
	}
}

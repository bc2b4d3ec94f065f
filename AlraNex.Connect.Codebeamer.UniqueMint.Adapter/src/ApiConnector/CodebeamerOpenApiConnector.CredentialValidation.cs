/*
 * Checks whether the configured connection and credentials work by fetching users through a REST
 * client, and turns every outcome into a ValidationResult state and message. A non-null users
 * response means success. Cancellation becomes Canceled, whether it arrives as an
 * OperationCanceledException or as an ApiException with a cancellation text. Other ApiExceptions
 * are sorted first by transport error, then by HTTP status code, then by keywords in the message.
 * Any other exception becomes a general error carrying its message.
 */
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using NLog;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading.Channels;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
	public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
	{
		/// <inheritdoc/>
		public override async Task<ValidationResult> ValidateCredentialsAsync(CancellationToken cancel)
		{
			// Stays None with an empty message if GetUsersAsync returns null without throwing, so
			// callers see neither success nor failure.
			var result = new ValidationResult(ValidationResult.ConnectionState.None, "");

			try
			{
				var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync(cancel);

				var client = new CodebeamerRestApiClient(_authenticationProvider, 100000, 50);

				var usersResult = await client.GetUsersAsync(true, cancel);

				if (usersResult != null)
					result.State = ValidationResult.ConnectionState.Successful;
			}
			catch (OperationCanceledException)
			{
				_logger.Debug("ValidateCredentials - canceled");
				result.State = ValidationResult.ConnectionState.Canceled;
			}
			catch (ApiException e)
			{
				// A cancellation can come wrapped in an ApiException whose error content is this
				// text. It is reported as Canceled, not as an error.
				if (e.ErrorContent?.ToString() == "A task was canceled.")
				{
					_logger.Debug("ValidateCredentials - canceled");
					result.State = ValidationResult.ConnectionState.Canceled;
				}
				else if (e.HttpRequestError != HttpRequestError.Unknown)
				{
					// This is a transport-level failure. Name-resolution and connection errors
					// point at the host, so they become InvalidUrlHost, and every other kind
					// becomes GeneralError. The exception message is kept in both cases.
					_logger.Error(e, "ValidateCredentials - ApiException (HttpRequestError) occured");
					result.Message = e.Message;
					switch (e.HttpRequestError)
					{
						case HttpRequestError.NameResolutionError:
						case HttpRequestError.ConnectionError:
							{
								result.State = ValidationResult.ConnectionState.InvalidUrlHost;
								break;
							}
						default:
							{
								result.State = ValidationResult.ConnectionState.GeneralError;
								break;
							}
					}
				}
				else
				{
					// This branch is only reached when HttpRequestError is Unknown, so the HTTP
					// status code decides the state.
					_logger.Error(e, $"ValidateCredentials - ApiException with error code { e.ErrorCode } occured");

					switch (e.ErrorCode)
					{
						case (int)HttpStatusCode.Unauthorized:
							// For OpenID Connect, a 401 is blamed on the token and split into
							// expired or invalid. Other authentication types report a wrong
							// username or password.
							if (_authenticationProvider.AuthenticationType == AuthenticationType.OpenIdConnect)
							{
								if (_authenticationProvider.ConfigAccessToken.IsAccessTokenExpired)
								{
									result.State = ValidationResult.ConnectionState.TokenExpired;
									result.Message = ApiConnector<int, ChoiceOptionReference>.EXPIRED_TOKEN;
								}
								else
								{
									result.State = ValidationResult.ConnectionState.TokenInvalid;
									result.Message = ApiConnector<int, ChoiceOptionReference>.INVALID_TOKEN;
								}
							}
							else
							{
								result.State = ValidationResult.ConnectionState.InvalidCredentials;
								result.Message = ApiConnector<int, ChoiceOptionReference>.WRONG_USERNAME_OR_PASSWORD;
							}
							break;
						case (int)HttpStatusCode.NotFound:
							result.State = ValidationResult.ConnectionState.InvalidUrlPath;
							// The message carries the configured API URL, so the user can see
							// which address was not found.
							result.Message = _authenticationProvider.ApiUrl;
							break;
						default:
							// Remaining codes are classified by case-insensitive keywords.
							// "wrong_url" is checked first, so a message containing both keywords
							// gives InvalidUrlPath.
							if (e.Message.Contains("wrong_url", StringComparison.OrdinalIgnoreCase))
							{
								result.State = ValidationResult.ConnectionState.InvalidUrlPath;
								result.Message = ApiConnector<int, ChoiceOptionReference>.WRONG_URL;
							}
							else if (e.Message.Contains("invalid_host", StringComparison.OrdinalIgnoreCase))
							{
								result.State = ValidationResult.ConnectionState.InvalidUrlHost;
								result.Message = ApiConnector<int, ChoiceOptionReference>.WRONG_URL;
							}
							else
							{
								result.State = ValidationResult.ConnectionState.GeneralError;
								result.Message = e.Message;
							}
							break;
					}
				}
			}
			catch (Exception e)
			{
				// This catch-all comes last, so the specific handlers above take precedence.
				_logger.Error(e, "ValidateCredentials - General exception occured");
				result.State = ValidationResult.ConnectionState.GeneralError;
				result.Message = e.Message;
			}

			return result;
		}
	}
}

using System.Runtime.CompilerServices;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication.Api;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using IApiClient = AlraNex.Connect.Common.ApiConnector.Contracts.IApiClient;
using IOpenApiConfiguration = AlraNex.Connect.Common.Authentication.Api.IOpenApiConfiguration;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
}

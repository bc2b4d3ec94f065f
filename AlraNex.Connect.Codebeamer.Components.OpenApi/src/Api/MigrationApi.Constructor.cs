using System;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class MigrationApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationApi"/> class
        /// using a Configuration object.
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        /// <returns></returns>
        public MigrationApi(IOpenApiConfiguration configuration)
        {
            // Merges the global configuration with the given OpenAPI configuration.
            // default(TimeSpan) passes a zero time span.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurationsOpenApi(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance, configuration, default(TimeSpan));
            // Both clients use the base path from the merged configuration.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }
    }
}

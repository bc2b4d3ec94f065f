namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// <see cref="GlobalConfiguration"/> provides a compile-time extension point for globally configuring
    /// API Clients; it is the left side of every configuration merge.
    /// </summary>
    public partial class GlobalConfiguration : Configuration
    {
        private static readonly object GlobalConfigSync = new { };
        private static IReadableConfiguration _globalConfiguration;

        private GlobalConfiguration()
        {
        }

        /// <summary>
        /// Gets or sets the default Configuration.
        /// </summary>
        public static IReadableConfiguration Instance
        {
            get
            {
                if (_globalConfiguration == null)
                {
                    lock (GlobalConfigSync)
                    {
                        if (_globalConfiguration == null)
                            _globalConfiguration = new GlobalConfiguration();
                    }
                }
                return _globalConfiguration;
            }
            set
            {
                lock (GlobalConfigSync)
                {
                    _globalConfiguration = value;
                }
            }
        }
    }
}

namespace AlraNex.Connect.Common.Addin.Update
{
    /// <summary>
    /// Builds the update feed addresses for one product name.
    /// </summary>
    public class UpdateConfiguration
    {
        private readonly UpdateUrl _url;

        /// <summary>
        /// Contains the update Url's
        /// </summary>
        public UpdateUrl Url { get => _url; }

        public UpdateConfiguration(string productName)
        {
            _url = new UpdateUrl(productName);
        }

        /// <summary>
        /// Contains the individual update urls.
        /// </summary>
        public class UpdateUrl
        {
            /// <summary>Where the update feeds lie: the application setting "UpdateBaseUrl" (the program's .config file), else the vendor's site.</summary>
            private static readonly string BaseUrl = System.Configuration.ConfigurationManager.AppSettings["UpdateBaseUrl"] ?? "https://customers.vendor.example/downloads";

            private readonly string _productName;

            public UpdateUrl(string productName)
            {
                // The name is lowercased for both the folder and the file name in every address; a
                // null name throws here.
                this._productName = productName.ToLower();
            }
            /// <summary>
            /// The url which contains the update xml for then master or release (e.g. beta) versions
            /// </summary>
            public string MasterOrRelease
            {
                get
                {
                    // Feed for master and beta builds, for example product "Foo" gives
                    // .../foo/AlraNex.Connect.foo.xml.
                    return $"{BaseUrl}/AlraNex/Connect/{this._productName}/AlraNex.Connect.{this._productName}.xml";
                }
            }

            /// <summary>
            /// the url which contains the update xml for the latest developer version
            /// </summary>
            public string Develop
            {
                get
                {
                    // Same folder as the master feed, with the file name ending in _Develop.
                    return $"{BaseUrl}/AlraNex/Connect/{this._productName}/AlraNex.Connect.{this._productName}_Develop.xml";
                }
            }

            /// <summary>
            /// the url which contains the update xml for the latest development version 
            /// </summary>
            public string Internal
            {
                get
                {
                    // Same folder as the master feed, with the file name ending in _Internal.
                    return $"{BaseUrl}/AlraNex/Connect/{this._productName}/AlraNex.Connect.{this._productName}_Internal.xml";
                }
            }
        }

    }
}

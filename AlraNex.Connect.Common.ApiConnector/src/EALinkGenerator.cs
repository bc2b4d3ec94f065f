using System;
using System.IO;
using System.Web;
using MelteBex.UniqueMint.Adapter.ReadEaDB;

namespace AlraNex.Connect.Common.ApiConnector
{
    public class EALinkGenerator
    {
        private const string _eaLinkTemplate = "ea://{0}";
        private const string _jsonHyperLinkTemplate = "{0}/{1}";
        private readonly string _serviceConnectionString;

        public bool IsEmptyLink
        {
            get { return _serviceConnectionString == "";}
        }

        public EALinkGenerator(string eaConnectionString, bool exportFullEaDbConnectionString)
        {
            if (eaConnectionString == null)
            {
                throw new ArgumentNullException(nameof(eaConnectionString));
            }

            string serverConnectionStringShortened = ShortenEaConnectionStringIfapplicable(eaConnectionString, exportFullEaDbConnectionString);
            // The connection is URL-encoded as one value, so the separator added in BuildEALink is
            // its only literal slash.
            _serviceConnectionString = serverConnectionStringShortened == "" ?
                                                     "" : 
                                                     string.Format(_eaLinkTemplate, HttpUtility.UrlEncode(serverConnectionStringShortened));
        }

        private string ShortenEaConnectionStringIfapplicable(string eaConnectionString, bool exportFullEaDbConnectionString)
        {
            var connectionInfo = EaDbConnectionProvider.ResolveConnectionString(eaConnectionString, true);

            if (connectionInfo.IsFile || connectionInfo.IsShortcut)
            {
                return Path.GetFileName(eaConnectionString);
            }
            return exportFullEaDbConnectionString ? eaConnectionString : "";
        }

        public static bool IsEaHyperlink(string uri)
        {
            return uri != null && uri.StartsWith("ea://");
        }

        public string BuildEALink(string eaGuid)
        {
            return _serviceConnectionString == ""? 
                   "" : 
                   string.Format(_jsonHyperLinkTemplate, _serviceConnectionString, HttpUtility.UrlEncode(eaGuid));
        }
    }
}

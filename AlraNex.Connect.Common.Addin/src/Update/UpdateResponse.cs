/*
 * Holds the outcome of an update check: whether an update exists, the installed and available
 * versions, whether the update is mandatory, and the download and release-notes URLs, all
 * settable.
 */
using System;

namespace AlraNex.Connect.Common.Addin.Update
{
    public class UpdateResponse
    {
        private bool _updateAvailable;
        private string _releaseNotesUrl;
        private Version _installedVersion;
        private Version _availableVersion;
        private bool _mandatory;
        private string _url;

        /// <summary>
        /// Stored as given; nothing here compares InstalledVersion with AvailableVersion to derive
        /// it.
        /// </summary>
        public bool UpdateAvailable
        {
            get { return _updateAvailable; }
            set { _updateAvailable = value; }
        }
        public string ReleaseNotesUrl
        {
            get { return _releaseNotesUrl; }
            set { _releaseNotesUrl = value; }
        }
        public Version InstalledVersion
        {
            get { return _installedVersion; }
            set { _installedVersion = value; }
        }

        public Version AvailableVersion
        {
            get { return _availableVersion; }
            set { _availableVersion = value; }
        }

        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

    }
}

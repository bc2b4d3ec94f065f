/*
 * Target type for XmlSerializer when reading an <item> element with version, url, changelog and
 * mandatory children.
 */
using System;
using System.Xml.Serialization;

namespace AlraNex.Connect.Common.Addin.Update
{
    [XmlRoot("item")]
    public class AvailableUpdateResponse
    {
        private string _availableVersion;
        private string _url;
        private string _changelog;
        private bool _mandatory;

        [XmlElement("version")]
        public string AvailableVersionString
        {
            get { return _availableVersion; }
            set { _availableVersion = value; }
        }

        /// <summary>
        /// Not serialized; it is computed from AvailableVersionString on each read.
        /// </summary>
        [XmlIgnore()]
        public Version AvailableVersion
        {
            get { 
                if (!Version.TryParse(AvailableVersionString, out Version tempVersion))  {
                    tempVersion = Version.Parse("1.0.0.0");
                }
                return tempVersion; 
            }
        }

        [XmlElement("url")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        [XmlElement("changelog")]
        public string Changelog
        {
            get { return _changelog; }
            set { _changelog = value; }
        }

        [XmlElement("mandatory")]
        public bool Mandatory
        {
            get { return _mandatory; }
            set { _mandatory = value; }
        }
    }
}

/*
 * Exception that identifies a failing element by key and identifier. The constructor passes no
 * message to the base, so callers must read ElementKey and ElementIdentifier for details.
 */
using System;

namespace AlraNex.Connect.Common.ApiConnector
{
    public class PackageElementException : Exception
    {
        private string _elementKey;
        private string _elementIdentifier;

        public string ElementKey
        {
            get { return _elementKey; }
            set { _elementKey = value; }
        }

        public string ElementIdentifier
        {
            get { return _elementIdentifier; }
            set { _elementIdentifier = value; }
        }

        /// <summary>
        /// Both values may be null; no check is made.
        /// </summary>
        public PackageElementException(string elementKey, string elementIdentifier)
        {
            ElementKey = elementKey;
            ElementIdentifier = elementIdentifier;
        }
    }
}

/*
 * Immutable pair of a version and a text postfix, both set only through the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AlraNex.Connect.Common.Addin
{
    [SuppressMessage("", "CS8618", Justification = "Telerik WPF Error")]
    public class ServerVersion
    {
        private readonly Version? _Version;
        private readonly string? _Postfix;

        public Version? Version
        {
            get => _Version;
        }
        public string? Postfix
        {
            get => _Postfix;
        }

        public ServerVersion(Version? version = null, string? postfix = "")
        {
            this._Version = version;
            this._Postfix = postfix;
        }

        /// <summary>
        /// Joins the two without a separator: version 2.1.0 with postfix "-rc1" gives "2.1.0-rc1",
        /// and a null version leaves only the postfix.
        /// </summary>
        public string ToUsableString()
        {
            return $"{Version}{Postfix}";
        }
    }
}

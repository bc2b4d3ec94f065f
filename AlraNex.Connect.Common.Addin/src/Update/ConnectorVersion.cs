using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace AlraNex.Connect.Common.Addin.Update
{
    [SuppressMessage("Minor Code Smell", "S1075:URIs should not be hardcoded", Justification = "Hardcoded URI is a permanent part of the url construction")]
    public class ConnectorVersion
    {
        /// <summary>
        /// Returns the connection version of the given type
        /// </summary>
        /// <value>The version of the containing assembly.</value>
        public static Version Short => typeof(ConnectorVersion).Assembly.GetName().Version!;

        /// <summary>
        /// Returns the connection version of the given type
        /// </summary>
        /// <value>The version of the containing assembly.</value>
        public static Version Detailed
        {
            get
            {
                // Prefers the file version of the entry assembly and uses this library's file
                // version only when the entry assembly or its attribute is missing.
                var attribute =
                    (Assembly.GetEntryAssembly()?.GetCustomAttributes<AssemblyFileVersionAttribute>()
                        .FirstOrDefault() ?? typeof(ConnectorVersion).Assembly
                        .GetCustomAttributes<AssemblyFileVersionAttribute>().FirstOrDefault());

                if (attribute != null)
                {
                    // An unparsable file version text returns null instead of falling back to
                    // Short.
                    Version.TryParse(attribute.Version, out Version result);
                    return result;
                }

                Version.TryParse(Short.ToString(), out Version alternativeResult);

                return alternativeResult;
            }
        }

        /// <summary>
        /// Parse the used semantic version of the build
        /// </summary>
        public static string GetSemanticVersion()
        {
            try
            {
                // Reads the product version of the host executable, which can include pre-release
                // and build suffixes.
                var connectorLocation = Environment.ProcessPath;
                if (File.Exists(connectorLocation))
                {
                    return FileVersionInfo.GetVersionInfo(connectorLocation).ProductVersion!;
                }
            }
            catch
            {
                // We ignore any possible errors, e.g. no admin rights to access process path
            }

            // Used when the executable cannot be read; the plain assembly version never matches
            // the master or release patterns.
            return Short.ToString();
        }

        /// <summary>
        /// Check if version is a Master Version
        /// </summary>
        public static bool IsMasterVersion(string versionString)
        {
            // Matches text such as 1.2.3+abc, where build metadata follows directly after three
            // numeric parts.
            return !string.IsNullOrWhiteSpace(versionString) && Regex.IsMatch(versionString.Trim(), @"^\d+\.\d+\.\d+\+");
        }

        /// <summary>
        /// Check if version is a Release Version
        /// </summary>
        public static bool IsReleaseVersion(string versionString)
        {
            // Matches text such as 1.2.3-beta.4; other pre-release labels do not count.
            return !string.IsNullOrWhiteSpace(versionString) && Regex.IsMatch(versionString.Trim(), @"^\d+\.\d+\.\d+\-beta\.\d+");
        }

        /// <summary>
        /// Check whether or not the current version is a Master or Release Version
        /// </summary>
        public static bool IsMasterOrReleaseVersion(string versionString)
        {
            return IsMasterVersion(versionString) || IsReleaseVersion(versionString);
        }

        /// <summary>
        /// Returns whether the current version is a Master or Release
        /// </summary>
        public static bool IsMasterOrRelease
        {
            get
            {
                var version = GetSemanticVersion();
                return IsMasterVersion(version) || IsReleaseVersion(version);
            }
        }

        /// <summary>
        /// Returns the display version which doesn't include the [+SHA] Suffix
        /// </summary>
        public static string DisplayVersion
        {
            get
            {
                var version = GetSemanticVersion();
                // "1.2.3+abc" becomes "1.2.3"; a version without '+' is returned unchanged.
                if (version.Contains('+'))
                {
                    var segments = version.Split('+');
                    if (segments.Any()) return segments[0];
                }

                return version;
            }
        }
    }
}

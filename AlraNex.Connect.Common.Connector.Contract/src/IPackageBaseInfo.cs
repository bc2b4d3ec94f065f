using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// Describes a package by its Guid and project id, plus a string-to-string map of diagram
    /// objects.
    /// </summary>
    public interface IPackageBaseInfo
    {
        string PackageGuid { get; }

        string ProjectId { get; }

        Dictionary<string, string> DiagramObjects { get; }
    }
}

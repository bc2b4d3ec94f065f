using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;

namespace AlraNex.Connect.Common.Addin.Configuration;

/// <summary>
/// Represents the direction of synchronization for a package mapping.
/// </summary>
/// <remarks>This enumeration defines the possible directions for synchronizing package mappings between the
/// component and the external system. It is used in configurations that require specifying whether a mapping should
/// flow in one direction or both directions. Note that this is a legacy scenario; in newer implementations of connectors
/// the direction is typically always set to <see cref="Undefined"/>, allowing the external system to drive the synchronization direction.</remarks>
public enum Direction
{
    /// <summary>
    /// Direction not specified.
    /// </summary>
    Undefined,

    /// <summary>
    /// Mapping only to EA.
    /// </summary>
    ToEa,     

    /// <summary>
    /// Mapping only from EA. 
    /// </summary>
    FromEa
}

/// <summary>
/// Represents the configuration for a package, including its mapping, synchronization direction, and 
/// the element responsible for maintaining the package configuration.
/// </summary>
/// <remarks>Implementations of this interface should provide the means to manage and persist package configuration data. 
/// providing details of the command syntax required for importing and exporting packages (e.g. server connection information 
/// and package mapping for import/export).</remarks>
public interface IPackageConfiguration : IPackageBaseInfo
{
    /// <summary>
    /// Gets the element representing the package configuration.
    /// </summary>
    Element PackageElement { get; }

    /// <summary>
    /// Gets or sets the direction.
    /// </summary>
    Direction Direction { get; set; }

    /// <summary>
    /// Gets or sets the mapping string used to define how one or multiple views are related.
    /// </summary>
    string MappingString { get; set; }

    /// <summary>
    /// Gets or sets the last sync timestamp of the package in EA.
    /// </summary>
    long LastSync { get; set; }

    /// <summary>
    /// Specifies the external id from where the package this configuration refers to was synchronized.
    /// </summary>
    string GetExternalId();
}

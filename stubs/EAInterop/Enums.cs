// Stands in for the part of Enterprise Architect's COM type library (namespace EA) that EA.Interop uses but does not declare:
// the enumerations ObjectType, ReloadType and SearchType. EA.Interop names no member of them (they only type properties,
// parameters and results), so none is declared; their values cross as plain ints.
using System;

namespace EA
{
    /// <summary>
    /// Kind of a model object, read through the ObjectType properties and passed to IDualSearchWindow.AddRow.
    /// </summary>
    public enum ObjectType
    {
    }

    /// <summary>
    /// Kind of pending change that IModelWatcher's Get/Peek calls report.
    /// </summary>
    public enum ReloadType
    {
    }

    /// <summary>
    /// How far GetSuperclassEnum and GetSubclassEnum search the type hierarchy.
    /// </summary>
    public enum SearchType
    {
    }
}

// Stands in for the part of Enterprise Architect's COM type library (namespace EA) that EA.Interop uses but does not declare:
// the schema composer's model/schema objects returned by the IEADual* interfaces, and the dispatch enumerator
// IEASchemaPropEnum. EA.Interop calls no member on them, so none is declared here. A coclass interface derives from the
// dual interface of the same name in EA.Interop and shares its Guid (the shape type library import gives coclasses);
// SchemaNamespace and IEASchemaPropEnum have no such interface there, so their Guids are this stand-in's own.
using System;
using System.Runtime.InteropServices;

namespace EA
{
    /// <summary>
    /// Model type returned by IEADualModelTypeEnum and IEADualSchemaComposer.FindInModel.
    /// </summary>
    [Guid("7C20A239-D742-400E-9051-EFC8D3E2C4A8")]
    [ComImport]
    public interface ModelType : IEADualModelType
    {
    }

    /// <summary>
    /// Enumerator returned by IEADualModelType.GetSuperclassEnum and GetSubclassEnum.
    /// </summary>
    [Guid("DF571FA8-A188-4FFD-B3CE-94E8B643ED66")]
    [ComImport]
    public interface ModelTypeEnum : IEADualModelTypeEnum
    {
    }

    /// <summary>
    /// Schema type returned by IEADualSchemaTypeEnum and IEADualSchemaComposer's FindInSchema / FindSchemaTypeByName.
    /// </summary>
    [Guid("98DBEEF7-CECE-43C5-B4DB-34D648AA38FC")]
    [ComImport]
    public interface SchemaType : IEADualSchemaType
    {
    }

    /// <summary>
    /// Schema property returned by IEADualSchemaPropEnum.
    /// </summary>
    [Guid("778F9C75-532E-42BE-A7B0-216FA2649975")]
    [ComImport]
    public interface SchemaProperty : IEADualSchemaProperty
    {
    }

    /// <summary>
    /// Schema namespace returned by IEADualSchemaNamespaceEnum.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("2ABB0EA2-6954-47E9-A4BC-B80C8FAA542E")]
    [ComImport]
    public interface SchemaNamespace
    {
    }

    /// <summary>
    /// Dispatch-only property enumerator behind IEAModelType.Properties.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("3C45A4EF-524E-4816-A10E-11B8665BD044")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IEASchemaPropEnum
    {
    }
}

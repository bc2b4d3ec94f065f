/*
 * Resolves add-in objects into the common IEABaseObj form, either from an EAObject message by the
 * case that is set or from a context item by looking up its GUID in the repository according to
 * its object type. Two recursive helpers walk up the package tree from a selected package through
 * ParentID. They return the nearest package whose element carries the configuration tag or the
 * direction tag, as tested by EaTaggedValueHelper, or null once the root is passed.
 */
using System;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using Element = MelteBex.Components.EAAddinFramework.Contracts.Types.Element;
using Package = MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package;

namespace AlraNex.Connect.Common.Addin
{
    public static class EaHelper
    {
        public static IEABaseObj GetEAItem(EAObject eaObject)
        {
            if (eaObject == null)
            {
                return null;
            }

            // Only the member matching the set case is returned; an unset or unlisted case falls
            // through to null.
            switch (eaObject.ObjCase)
            {
                case EAObject.ObjOneofCase.Attribute:
                    return eaObject.Attribute;
                case EAObject.ObjOneofCase.Element:
                    return eaObject.Element;
                case EAObject.ObjOneofCase.Diagram:
                    return eaObject.Diagram;
                case EAObject.ObjOneofCase.Package:
                    return eaObject.Package;
                case EAObject.ObjOneofCase.Method:
                    return eaObject.Method;
                case EAObject.ObjOneofCase.Connector:
                    return eaObject.Connector;
            }

            return null;
        }

        public static IEABaseObj? GetEAItemFromContext(IExtendedRepository repository, ContextItem contextItem)
        {
            if (contextItem == null)
            {
                return null;
            }

            switch (contextItem.ObjectType)
            {
                case ObjectType.otAttribute:
                    return repository.GetAttributeByGuid(contextItem.Guid);
                case ObjectType.otElement:
                    // Elements and packages are looked up with a second argument of true, unlike
                    // attributes, methods and connectors, which take only the GUID.
                    return repository.GetElementByGuid(contextItem.Guid, true);
                case ObjectType.otDiagram:
                    // Diagrams are reached through the generic object lookup, and the
                    // null-conditional yields null when no object matches the GUID.
                    return repository.GetObjByGuid(contextItem.Guid, true)?.Diagram;
                case ObjectType.otPackage:
                    return repository.GetPackageByGuid(contextItem.Guid, true);
                case ObjectType.otMethod:
                    return repository.GetMethodByGuid(contextItem.Guid);
                case ObjectType.otConnector:
                    return repository.GetConnectorByGuid(contextItem.Guid);
            }

            // Any other object type yields null without querying the repository.
            return null;
        }

        public static Package? FindPackageWithServerConfiguration(IExtendedRepository repository, Package? selectedPackage)
        {
            // Ends the recursion: a null package, or one without an element, returns null.
            if (selectedPackage?.Element == null) return null;

            var element = repository.GetElementFor(selectedPackage.Element, false);
            if (EaTaggedValueHelper.DoesPackageHaveConfiguration(element))
            {
                return selectedPackage;
            }

            // A ParentID of 0 stops the walk; otherwise the parent is fetched and tested in turn,
            // e.g. selected package, then parent, then grandparent, until one has the
            // configuration tag.
            if (selectedPackage.ParentID != 0)
            {
                var parentPackage = repository.GetPackageById(selectedPackage.ParentID, true);
                return FindPackageWithServerConfiguration(repository, parentPackage);
            }

            return null;
        }

        public static Package? FindPackageWithSyncDirection(IExtendedRepository repository, Package? selectedPackage)
        {
            if (selectedPackage?.Element != null)
            {
                Element element = repository.GetElementFor(selectedPackage.Element, false);
                if (EaTaggedValueHelper.DoesPackageHaveDirection(element))
                {
                    return selectedPackage;
                }

                // Same upward walk as the configuration search, but the parent is fetched with
                // false instead of true.
                if (selectedPackage.ParentID != 0)
                {
                    Package parentPackage = repository.GetPackageById(selectedPackage.ParentID, false);
                    return FindPackageWithSyncDirection(repository, parentPackage);
                }
            }

            return null;
        }
    }
}

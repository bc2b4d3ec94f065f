/*
 * Supplies a Json.NET contract resolver that serializes every instance property, public or not,
 * declared anywhere in a type's inheritance chain. Readability and writability come from the
 * property's accessors rather than their visibility, and ShouldSerialize conditions are overridden
 * so they always pass. For types that are neither dictionaries nor IEnumerable<> implementations,
 * new instances are created without running any constructor, and the JSON values then fill the
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace AlraNex.Connect.Common.ApiConnector.Settings
{
    internal static class PropertyConstants
    {
        internal static bool IsReadableAndWritable(this JsonProperty jsonProperty)
        {
            if (jsonProperty is null)
                throw new ArgumentNullException(nameof(jsonProperty));

            return jsonProperty.Readable && jsonProperty.Writable;
        }
    }

    internal class CustomContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo memberInfo, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(memberInfo, memberSerialization);

            // Json.NET assigns ShouldSerialize only when it finds a matching condition, so such a
            // delegate is replaced with one that always serializes.
            if (property.ShouldSerialize != null)
            {
                property.ShouldSerialize = _ => true;
            }

            // Fields, and properties that are already both readable and writable, keep the
            // settings the base resolver chose.
            if (memberInfo is not PropertyInfo pInfo || property.IsReadableAndWritable())
            {
                return property;
            }

            // CanRead and CanWrite are true even for private accessors, so, for example, a
            // property with a private setter becomes writable here.
            property.Readable = pInfo.CanRead;
            property.Writable = pInfo.CanWrite;

            property.IsReadableAndWritable();

            return property;
        }


        protected override JsonContract CreateContract(Type objectType)
        {
            var contract = base.CreateContract(objectType);

            if (!objectType.IsDictionary() && !objectType.IsAssignableToGenericType(typeof(IEnumerable<>)))
            {
                // GetUninitializedObject skips constructors and field initializers, so fields
                // start at their default values until deserialization sets the properties.
                contract.DefaultCreator = () => System.Runtime.Serialization.FormatterServices.GetUninitializedObject(objectType);
            }

            return contract;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Replaces the base member list, so only properties are serialized and fields are not.
            return objectType.GetAllProperties().OfType<MemberInfo>().ToList();
        }
    }



    internal static class TypeExtensions
    {
        internal static IEnumerable<PropertyInfo> GetAllProperties(this Type type)
        {
            if (type == null)
            {
                return Enumerable.Empty<PropertyInfo>();
            }

            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            // DeclaredOnly limits each call to one type's own properties, and recursion then walks
            // BaseType until it is null.
            return type.GetProperties(flags).Concat(GetAllProperties(type.BaseType));
        }

        internal static bool IsDictionary(this Type type)
        {
            return typeof(IDictionary<,>).IsAssignableFrom(type) || type.IsAssignableToGenericType(typeof(IDictionary<,>));
        }


        internal static bool IsAssignableToGenericType(this Type type, Type genericInterfaceDefinition)
        {
            if (type is null)
                throw new ArgumentNullException(nameof(type));

            if (genericInterfaceDefinition is null)
                throw new ArgumentNullException(nameof(genericInterfaceDefinition));

            if (!genericInterfaceDefinition.IsInterface || !genericInterfaceDefinition.IsGenericTypeDefinition)
                throw new ArgumentNullException($"'{genericInterfaceDefinition}' is not a generic interface definition.");

            // True when the type is itself the interface (IEnumerable<int>) or implements a
            // constructed form of it; for example, List<int> qualifies through IEnumerable<int>.
            return (type.IsInterface && type.IsGenericType && genericInterfaceDefinition == type.GetGenericTypeDefinition())
                || type.GetInterfaces().Any(it =>
                it.IsGenericType && genericInterfaceDefinition == it.GetGenericTypeDefinition());
        }
    }



}

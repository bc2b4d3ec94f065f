/*
 * Windows registry access: open a base key by hive and view, or read a value with a default.
 */
using Microsoft.Win32;

namespace AlraNex.Connect.Common.Registry;

public interface IRegistry
{
    IRegistryKey OpenBaseKey(RegistryHive hKey, RegistryView view);

    object GetValue(string keyName, string valueName, object defaultValue);
}

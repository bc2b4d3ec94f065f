/*
 * Declares the read side of a registry key, with overloads shaped like
 * Microsoft.Win32.RegistryKey's; each opened subkey is itself an IRegistryKey and IDisposable, so
 * the caller that opens one also disposes it.
 */
using Microsoft.Win32;
using System;
using System.Security.AccessControl;

namespace AlraNex.Connect.Common.Registry;

/// <summary>
/// One open registry key; OpenSubKey returns null when the subkey is missing.
/// </summary>
public interface IRegistryKey : IDisposable
{
    string Name { get; }

    string[] GetSubKeyNames();

    IRegistryKey OpenSubKey(string name);

    IRegistryKey OpenSubKey(string name, bool writable);

    IRegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck);

    IRegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck, RegistryRights rights);

    object GetValue(string name);

    object GetValue(string name, object defaultValue);

    object GetValue(string name, object defaultValue, RegistryValueOptions options);

    string[] GetValueNames();
}

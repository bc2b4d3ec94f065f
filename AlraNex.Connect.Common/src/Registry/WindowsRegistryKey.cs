/*
 * Adapts a Microsoft.Win32 RegistryKey to IRegistryKey by forwarding each call, and wraps every
 * opened subkey the same way so the whole tree is reached through the interface.
 */
using AlraNex.Connect.Common.Registry;
using Microsoft.Win32;
using System;
using System.Security.AccessControl;

namespace AlraNex.Connect.Common.Registry;

public class WindowsRegistryKey : IRegistryKey
{
    private readonly RegistryKey _registryKey;

    /// <summary>
    /// Rejecting null means every instance wraps a real key.
    /// </summary>
    public WindowsRegistryKey(RegistryKey registryKey)
    {
        _registryKey = registryKey ?? throw new ArgumentNullException(nameof(registryKey));
    }

    public string Name => _registryKey.Name;

    public string[] GetSubKeyNames() => _registryKey.GetSubKeyNames();
   

    /// <summary>
    /// A missing subkey yields null, so callers must check, as WindowsRegistry.GetValue does;
    /// otherwise the caller owns the new wrapper and should dispose it.
    /// </summary>
    public IRegistryKey OpenSubKey(string name)
    {
        RegistryKey? subKey = _registryKey.OpenSubKey(name);
        if (subKey ==null)
        {
            return null;
        }

        return new WindowsRegistryKey(subKey);
    }
    /// <summary>
    /// With writable true the subkey is opened for writing; the null rule is the same.
    /// </summary>
    public IRegistryKey OpenSubKey(string name, bool writable)
    {
        RegistryKey? subKey = _registryKey.OpenSubKey(name, writable);
        if (subKey == null)
        {
            return null;
        }

        return new WindowsRegistryKey(subKey);
    }
    public IRegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck)
    {
        RegistryKey? subKey = _registryKey.OpenSubKey(name, permissionCheck);
        if (subKey == null)
        {
            return null;
        }

        return new WindowsRegistryKey(subKey);
    }
    public IRegistryKey OpenSubKey(string name, RegistryKeyPermissionCheck permissionCheck, RegistryRights rights)
    {
        RegistryKey? subKey = _registryKey.OpenSubKey(name, permissionCheck, rights);
        if (subKey == null)
        {
            return null;
        }

        return new WindowsRegistryKey(subKey);
    }

    public object? GetValue(string name) => _registryKey.GetValue(name);
    /// <summary>
    /// defaultValue comes back when no value has that name.
    /// </summary>
    public object? GetValue(string name, object defaultValue) => _registryKey.GetValue(name, defaultValue);
    public object? GetValue(string name, object defaultValue, RegistryValueOptions options) => _registryKey.GetValue(name, defaultValue, options);

    public string[] GetValueNames() => _registryKey.GetValueNames();

    /// <summary>
    /// Closes the wrapped key, so later calls through this wrapper fail.
    /// </summary>
    public void Dispose()
    {
        _registryKey.Dispose();
    }
}

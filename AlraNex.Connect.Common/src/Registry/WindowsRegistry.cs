/*
 * Reads registry values addressed by a full path such as HKEY_CURRENT_USER\Software\App: the
 * leading hive name picks a root key, the rest is opened as a subkey, and keys are handed out
 * wrapped in WindowsRegistryKey so callers work through IRegistryKey.
 */
using Microsoft.Win32;
using System;
using System.Runtime.Versioning;

namespace AlraNex.Connect.Common.Registry;

public class WindowsRegistry : IRegistry
{
    protected const string HKEY_CLASSES_ROOT = "HKEY_CLASSES_ROOT";
    protected const string HKEY_CURRENT_USER = "HKEY_CURRENT_USER";
    protected const string HKEY_LOCAL_MACHINE = "HKEY_LOCAL_MACHINE";
    protected const string HKEY_USERS = "HKEY_USERS";
    protected const string HKEY_PERFORMANCE_DATA = "HKEY_PERFORMANCE_DATA";
    protected const string HKEY_CURRENT_CONFIG = "HKEY_CURRENT_CONFIG";

    /// <summary>
    /// Returns null when the subkey does not exist and defaultValue when only the value is missing;
    /// only the opened subkey is disposed, as the hive root is a shared static key.
    /// </summary>
    public object? GetValue(string keyName, string valueName, object? defaultValue)
    {
        RegistryHive hKey = GetRegistryHive(keyName, out string subKeyName);
        var winRegKey = new WindowsRegistryKey(GetRegistryKey(hKey));
        using IRegistryKey? key = winRegKey.OpenSubKey(subKeyName);
        return key?.GetValue(valueName, defaultValue);
    }

    /// <summary>
    /// The caller owns the returned key; disposing the wrapper disposes it.
    /// </summary>
    public IRegistryKey OpenBaseKey(RegistryHive hKey, RegistryView view)
    {
        return new WindowsRegistryKey(RegistryKey.OpenBaseKey(hKey, view));
    }

    /// <summary>
    /// Hive names are matched by exact ordinal comparison, so lowercase names throw
    /// ArgumentException, as do null or empty input; HKEY_CURRENT_USER\Software\App yields
    /// CurrentUser and Software\App, while HKEY_USERS alone yields Users and an empty subkey name.
    /// </summary>
    protected RegistryHive GetRegistryHive(string keyName, out string subKeyName)
    {
        ArgumentException.ThrowIfNullOrEmpty(keyName);

        var indexOfBackslash = keyName.AsSpan().IndexOf('\\');
        ReadOnlySpan<Char> basekeyName = indexOfBackslash != -1 ? keyName.AsSpan(0, indexOfBackslash) : keyName.AsSpan();
        var hkey = basekeyName.SequenceEqual(HKEY_CLASSES_ROOT.AsSpan()) ? RegistryHive.ClassesRoot
            : basekeyName.SequenceEqual(HKEY_CURRENT_USER.AsSpan()) ? RegistryHive.CurrentUser
            : basekeyName.SequenceEqual(HKEY_LOCAL_MACHINE.AsSpan()) ? RegistryHive.LocalMachine
            : basekeyName.SequenceEqual(HKEY_USERS.AsSpan()) ? RegistryHive.Users
            : basekeyName.SequenceEqual(HKEY_PERFORMANCE_DATA.AsSpan()) ? RegistryHive.PerformanceData
            : basekeyName.SequenceEqual(HKEY_CURRENT_CONFIG.AsSpan()) ? RegistryHive.CurrentConfig
            : throw new ArgumentException(nameof(basekeyName));
        subKeyName = keyName.AsSpan().StartsWith(basekeyName, StringComparison.OrdinalIgnoreCase)
            ? indexOfBackslash == -1 || indexOfBackslash == keyName.Length
            ? string.Empty
            : keyName.Substring(indexOfBackslash + 1)
            : string.Empty;
        return hkey;
    }

    /// <summary>
    /// Maps each hive to its static Registry root key; values outside the six listed throw.
    /// </summary>
    protected RegistryKey GetRegistryKey(RegistryHive registryHive)
    {
        return registryHive switch
        {
            RegistryHive.ClassesRoot => Microsoft.Win32.Registry.ClassesRoot,
            RegistryHive.CurrentUser => Microsoft.Win32.Registry.CurrentUser,
            RegistryHive.LocalMachine => Microsoft.Win32.Registry.LocalMachine,
            RegistryHive.Users => Microsoft.Win32.Registry.Users,
            RegistryHive.PerformanceData => Microsoft.Win32.Registry.PerformanceData,
            RegistryHive.CurrentConfig => Microsoft.Win32.Registry.CurrentConfig,
            _ => throw new ArgumentException($"unkown regisry hive '{registryHive}'", nameof(registryHive))
        };
    }
}

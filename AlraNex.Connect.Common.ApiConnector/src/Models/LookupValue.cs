/*
 * Pairs a mutable key and value for lookups, plus a default flag; ApiType and Key return empty
 * strings unless overridden.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Models;

public class LookupValue<TKey, TLookupValue>(TKey key, TLookupValue value) : ILookupValue<TKey, TLookupValue>
{
    private TLookupValue _value = value;
    private TKey _key = key;
    private readonly string _apiType = string.Empty;
    private readonly string _key1 = string.Empty;
    private bool isDefault;

    #region Properties
    public TLookupValue Value
    {
        get => _value;
        set => _value = value;
    }

    public TKey Id
    {
        get => _key;
        set => _key = value;
    }

    public virtual string ApiType => _apiType;

    /// <summary>
    /// Key is separate from Id and never receives the constructor key.
    /// </summary>
    public virtual string Key => _key1;

    public bool IsDefault { get => isDefault; set => isDefault = value; }

    #endregion
}

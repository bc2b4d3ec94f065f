using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Models;

/// <summary>
/// Base item model for API entities that can be transferred between systems.
/// </summary>
public abstract class ItemApi<T> : IItemApi<T>
{
    /// <summary>
    /// Key is virtual and separate from Id; derived types may compute it, and nothing here keeps
    /// the two in step.
    /// </summary>
    private T _id;
    private string _key;

    /// <inheritdoc />
    public abstract string ApiType { get; }

    /// <summary>
    /// Parameterless constructor
    /// </summary>
    public ItemApi()
    {
    }
    /// <summary>
    /// Constructor that takes the ID
    /// </summary>
    /// <param name="id"></param>
    public ItemApi(T id)
    {
        // Sets the value through the property, although Id is not virtual.
        Id = id;
    }
    /// <summary>
    /// Gets or sets the unique identifier of the item in the external API system.
    /// </summary>
    public T Id { get => _id; set => _id = value; }
    /// <summary>
    /// Gets or sets a unique key of the item in the external API system.
    /// </summary>
    public virtual string Key { get => _key; set => _key = value; }
}

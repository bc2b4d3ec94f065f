namespace MelteBex.Components.AboutBox.Contracts;

/// <summary>What the about box shows of the product.</summary>
public class ProductData
{
    /// <summary>Name shown as the title; when empty the assembly's product name is shown.</summary>
    public string ProductName { get; set; }

    /// <summary>Shows the maker's icon beside the product.</summary>
    public bool ShowMelteBexButtonIcon { get; set; }
}

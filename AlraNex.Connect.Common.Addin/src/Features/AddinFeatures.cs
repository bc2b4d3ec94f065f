using System.Collections.Generic;

namespace AlraNex.Connect.Common.Addin.Features;

/// <summary>
/// The features enabled for the add-in; none until enabled.
/// </summary>
public class AddinFeatures
{
    private readonly HashSet<Feature> _activeFeatures = new();

    public bool IsActive(Feature feature) => _activeFeatures.Contains(feature);
}

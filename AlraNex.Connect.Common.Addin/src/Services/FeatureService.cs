using AlraNex.Connect.Common.Addin.Features;
using AlraNex.Connect.Common.Addin.Services.Contracts;

namespace AlraNex.Connect.Common.Addin.Services;

/// <summary>
/// Provides methods to manage environment/repository features.
/// </summary>
public class FeatureService
{
    /// <summary>
    /// The feature set is created once in the constructor and is replaced only from inside this
    /// class.
    /// </summary>
    public AddinFeatures AddinFeatures { get; private set; }

    public FeatureService()
    {
        AddinFeatures = new AddinFeatures();
    }

    /// <summary>
    /// Checks whether a feature is enabled.
    /// </summary>
    public bool IsEnabled(Feature feature)
    {
        return AddinFeatures.IsActive(feature);
    }
}

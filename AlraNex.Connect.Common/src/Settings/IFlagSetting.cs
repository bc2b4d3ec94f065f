namespace AlraNex.Connect.Common.Settings;

/// <summary>
/// Which marker stereotypes a synchronisation sets in the model: suspected connectors, deleted connectors, deleted items.
/// </summary>
public interface IFlagSetting
{
    bool UseSuspectedFlagOnConnectors { get; }

    bool UseDeletedFlagOnConnectors { get; }

    bool UseDeletedFlagOnItems { get; }
}

/*
 * Exposes the embedded application icon from the project resources.
 */
using AlraNex.Connect.Common.Addin.Properties;

namespace AlraNex.Connect.Common.Addin.Settings;

public static class ResourceProvider
{
    public static System.Drawing.Icon AlraNexConnectIcon => Resources.AlraNex_Connect;
}

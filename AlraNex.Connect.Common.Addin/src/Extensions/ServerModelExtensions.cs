using System.Collections.Generic;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.Addin.Extensions;

public static class ServerModelExtensions
{
    /// <summary>
    /// Makes the server with the id the default one and every other server not default.
    /// </summary>
    public static void MarkDefault<TServerSetting>(this List<ServerModel<TServerSetting>> serverModels, string id)
        where TServerSetting : class, IServerSetting, new()
    {
        foreach (var serverModel in serverModels)
        {
            serverModel.IsDefault = serverModel.Id == id;
        }
    }
}

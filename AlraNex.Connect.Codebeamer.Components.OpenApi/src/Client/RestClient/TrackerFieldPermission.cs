/*
 * Names two access levels for tracker fields: Read (0) and Write (1).
 */
namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;

public enum TrackerFieldPermission
{
    Read,
    Write
}

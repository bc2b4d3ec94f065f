/*
 * Holds the display labels of three authentication choices as static string fields.
 */
namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;
public static class AuthenticationMode
{
    public static string UserPassword = "Username and Password";
    public static string OpenIdConnect = "OpenId Connect";
    public static string AccessToken = "AccessToken";
}

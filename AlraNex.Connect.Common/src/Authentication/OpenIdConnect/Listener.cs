/*
 * Holds settings for a local listener: a response page, a port that defaults to 8181, a timeout
 * that defaults to 20 and automatic start, which is on by default.
 */
namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

public class Listener
{
    public string? ResponsePage { get; set; }
    public int Port { get; set; } = 8181;
    public int Timeout { get; set; } = 20;
    public bool AutoStart {  get; set; } = true;
}

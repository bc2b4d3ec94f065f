/*
 * Username and password pair, read-only here and replaced together by Set.
 */
namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IUserNameConfig : ICredentialConfig
{
    string Username { get; }

    string Password { get; }

    void Set(string username, string password);
}

/*
 * Lists the login methods a server connection can use, each with the Display name given through
 * DataAnnotations.
 */
using System.ComponentModel.DataAnnotations;

namespace AlraNex.Connect.Common.Authentication;

public enum AuthenticationType
{
    /// <summary>
    /// None is -1, so the enum's default value 0 means UsernameAndPassword rather than unset.
    /// </summary>
    [Display(Name = "Unset")]
    None = -1,
    [Display(Name = "Username and Password")]
    UsernameAndPassword = 0,
    [Display(Name = "Access Token")]
    AccessToken = 1,
    [Display(Name = "Open Id")]
    OpenIdConnect = 2,
    [Display(Name = "Saml")]
    Saml = 3,
    [Display(Name = "Api Credentials")]
    ApiCredential = 4,
    [Display(Name = "Username and Password of the Add-in")]
    UsernamePasswordOfAddin = 5,
    [Display(Name = "Anonymous")]
    AnonymousAccess = 6,
    [Display(Name = "Windows")]
    Windows = 7,
}

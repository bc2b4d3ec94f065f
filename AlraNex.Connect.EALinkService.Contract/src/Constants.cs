/*
 * Defines the pipe name as a public constant for this contract.
 */
namespace AlraNex.Connect.EALinkService.Contract
{
    public static class Constants
    {
        public const string PIPENAME = "EALinkServicePipe";
    }
}

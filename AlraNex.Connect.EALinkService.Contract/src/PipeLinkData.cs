/*
 * Carries a connection string, a model object GUID and a settable Handled flag.
 */
namespace AlraNex.Connect.EALinkService.Contract
{
    public class PipeLinkData
    {
        public string ConnectionString { get; set; }

        public string ModelObjectGuid { get; set; }
 
        public bool Handled { get; set; }
    }
}

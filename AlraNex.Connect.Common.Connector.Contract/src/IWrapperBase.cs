using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Facade;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// Declares the shared wrapper surface: collected changes, the facade and intermediate
    /// repository it works on, clearing the model, and synchronous or asynchronous saving, with
    /// disposal.
    /// </summary>
    public interface IWrapperBase : IDisposable
    {
        Changes Changes { get; }
        IUniqueMintFacade Facade { get; }

        IIntermediateRepository Repository { get; }

        void ClearModel();

        void Save();

        Task SaveAsync();
    }
}

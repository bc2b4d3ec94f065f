using MelteBex.DataModels.MyUml.Uml2.Classes;

namespace MelteBex.DataModels.MyUml.Uml2.Components;

/// <summary>A component.</summary>
public interface IMyComponent : IMyNamedElement, ICommonalities.IConnectable
{
}

using MelteBex.DataModels.MyUml.Uml2.Classes;

namespace MelteBex.DataModels.MyUml.Uml2.CommonBehaviors;

/// <summary>A signal or a reception: named, owns no children.</summary>
public interface IMySignal : IMyNamedElement, ICommonalities.IConnectable
{
}

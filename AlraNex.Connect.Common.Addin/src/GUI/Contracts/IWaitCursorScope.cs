using System;

namespace AlraNex.Connect.Common.Addin.GUI.Contracts;

/// <summary>
/// Shows the wait cursor until disposed.
/// </summary>
public interface IWaitCursorScope : IDisposable
{
}

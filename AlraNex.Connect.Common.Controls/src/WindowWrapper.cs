using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace AlraNex.Connect.Common.Controls
{
  /// <summary>
  /// Used to set an external windows as parent of own window.
  /// </summary>
  [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1649:File name should match first type name", Justification = "Same reason as for ApplicationResourceDictionary")]
  public class WindowWrapper : IWin32Window
  {
    /// <summary>
    /// Wraps a raw window handle so it can be passed as the owner of a Windows Forms dialog.
    /// </summary>
    public WindowWrapper(IntPtr handle)
    {
      this.Handle = handle;
    }

    /// <summary>
    /// Widens a 32-bit handle value into an IntPtr.
    /// </summary>
    public WindowWrapper(int pointer)
      : this(new IntPtr(pointer))
    {
    }

    public IntPtr Handle { get; }
  }
}

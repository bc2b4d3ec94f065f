/*
 * Adds an extension that renders a System.Drawing.Icon as a WPF ImageSource from its native
 * handle, at full size.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AlraNex.Connect.Common.Controls.Extensions
{
  public static class Common
  {
#pragma warning disable SA1201
    public static ImageSource ToImageSource(this Icon icon)
    {
      return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }
  }
#pragma warning restore SA1201
}

/*
 * Turns a bound System.Drawing.Icon into a WPF BitmapSource through its native icon handle, for
 * one-way bindings. Any other value, including null, logs a trace warning and yields null, so the
 * target shows no image instead of failing.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AlraNex.Connect.Common.Controls.Converter
{
  /// <summary>
  ///   Is a converter to convert a icon to an image source.
  /// </summary>
  public class IconToImageSourceConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is not System.Drawing.Icon icon)
      {
        Trace.TraceWarning("Attempted to convert {0} instead of Icon object in IconToImageSourceConverter", value);
        return null;
      }
      // Int32Rect.Empty takes the whole icon, and the empty size options keep its native pixel
      // size.
      return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
    }

    /// <summary>
    /// ConvertBack throws on any call, since the binding never writes back.
    /// </summary>
    [SuppressMessage(
      "Major Code Smell",
      "S3877:Exceptions should not be thrown from unexpected methods",
      Justification = "Reviewed. This is per desing request, since this is a OneWay binding and ConvertBack should never be called.")]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // nobody shall ever call this.
      throw new NotImplementedException();
    }
  }
}

/*
 * Holds the bindable state of a progress window: title, status text, range, value and which bars
 * show. Every setter goes through SetProperty, so PropertyChanged fires only when a value really
 * changes.
 */
using System.Diagnostics.CodeAnalysis;

namespace AlraNex.Connect.Common.Controls.ViewModels
{
  /// <summary>
  ///   ViewModel for the progress bar window.
  /// </summary>
  [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1649:File name should match first type name", Justification = "Reviewed Same reason as for ApplicationResourceDictionary")]
  public class ProgressBarViewModel : ViewModelBase
  {
    private string statusText = "Status";

    private string title = "Progress";

    /// <summary>
    /// With Min 0 and Max 1, Progress is a fraction, so 0.25 fills a quarter of the bar.
    /// </summary>
    private double max = 1;

    private double progress;

    /// <summary>
    /// The bar starts indeterminate. Setting Progress does not clear this; the caller must set
    /// IsIndeterminate to false.
    /// </summary>
    private bool isIndeterminate = true;

    /// <summary>
    /// The detail bar stays shown until a caller hides it.
    /// </summary>
    private bool showDetailProgressBar = true;

    // The progressbar starts at 0 so min and max secures the percent conversion
    public const double ZERO_PERCENT = 0.0;

    // The progress bar starts at 0 so full means 100%
    public const double HUNDRED_PERCENT = 1.0;

    public string StatusText
    {
      get => this.statusText;
      set => this.SetProperty(ref this.statusText, value);
    }

    public string Title
    {
      get => this.title;

      set => this.SetProperty(ref this.title, value);
    }
    /// <summary>
    /// Defaults to 0, matching ZERO_PERCENT.
    /// </summary>
    private double min;

    public double Min
    {
      get => this.min;

      set => this.SetProperty(ref this.min, value);
    }

    public double Max
    {
      get => this.max;

      set => this.SetProperty(ref this.max, value);
    }

    public double Progress
    {
      get => this.progress;
      set => this.SetProperty(ref this.progress, value);
    }

    public bool IsIndeterminate
    {
      get => this.isIndeterminate; 
      set => this.SetProperty(ref this.isIndeterminate, value);
    }

    public bool ShowDetailProgressBar
    {
      get => this.showDetailProgressBar;

      set => this.SetProperty(ref this.showDetailProgressBar, value);
    }
  }
}

/*
 * Tracks one step of a progress list as a bindable row whose progress is a fraction from 0 to 1.
 * Sub-steps are created through the shared progress scope, indented one level deeper and kept so
 * they can be closed together. Reaching 1 stamps FinishedAt, which marks the step done. Any
 * changed progress value ends the indeterminate state and raises ProgressChangedEvent. Disposing
 * completes the step and its sub-steps, then asks the scope to remove done steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Nito.AsyncEx;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Connector.Contract;

namespace AlraNex.Connect.Common.Controls.ViewModels
{
  /// <summary>
  /// Has to be used with to have the initial infos for minimum and maximum
  /// </summary>
  [DebuggerDisplay("{Text,ng} ({Progress:0.00}, done: {IsDone})")]
  public class ProgressDetailStep : ViewModelBase, IProgressDetailStep
  {
    public const double MIN = 0.0;

    public const double MAX = 1.0;

    private readonly IExtendedProgressBarScope progressBarScope;
    private readonly IProgressDetailStep parentStep;
    private readonly List<IProgressDetailStep> subSteps;
    /// <summary>
    /// Serializes SetProgress calls; assigning Progress directly bypasses this lock.
    /// </summary>
    private readonly AsyncLock progressStepLock = new AsyncLock();
    private bool isDisposed;

    private string text = string.Empty;
    private bool isActive = true;
    private bool isSelected;
    private int indentLevel;
    private double progress;
    private bool isIndeterminate;
    private DateTime? finishedAt;

    private EventHandler onProgressChanged;

    public ProgressDetailStep(
      string text,
      IExtendedProgressBarScope progressBarScope,
      bool isIndeterminate,
      IProgressDetailStep parentStep)
    {
      this.subSteps = new List<IProgressDetailStep>();

      this.progressBarScope = progressBarScope;
      this.parentStep = parentStep;
      this.IsIndeterminate = isIndeterminate;

      this.Text = text;
    }

    public string Text
    {
      get => this.text;
      set
      {
        // FontWeightText is re-announced along with the text.
        if (this.SetProperty(ref this.text, value))
        {
          this.OnPropertyChanged(nameof(this.FontWeightText));
        }
      }
    }

    public bool IsActive
    {
      get => this.isActive;
      set => this.SetProperty(ref this.isActive, value);
    }

    public bool IsSelected
    {
      get => this.isSelected;
      set => this.SetProperty(ref this.isSelected, value);
    }

    public int IndentLevel
    {
      get => this.indentLevel;
      set => this.indentLevel = value;
    }

    /// <summary>
    /// The text is Normal only while progress is exactly 0; any progress makes it bold.
    /// </summary>
    public string FontWeightText => this.progress == MIN
      ? "Normal"
      : "Bold";

    public double Min => MIN;

    public double Max => MAX;

    public double Progress
    {
      get => this.progress;

      set
      {
        if (this.SetProperty(ref this.progress, value))
        {
          // A value above 1 is stored as 1, so 1.2 becomes 1.0, and FinishedAt records when the
          // step completed.
          if (value >= MAX)
          {
            this.FinishedAt = DateTime.Now;
            this.progress = MAX;
            this.OnPropertyChanged(nameof(this.FinishedAt));
            this.OnPropertyChanged(nameof(this.IsDone));
          }

          // since the caller ius calling a progress Value this is never indeterminate anymore
          this.IsIndeterminate = false;

          // Listeners are notified on every changed value, not only on completion.
          this.onProgressChanged?.Invoke(this, EventArgs.Empty);
          this.OnPropertyChanged(nameof(this.FontWeightText));
          this.OnPropertyChanged(nameof(this.ProgressText));
        }
      }
    }

    public void SetProgress(int stepIndex, int totalCount)
    {
      // Clamping makes the total at least 1 and keeps the index between 0 and the total. So
      // SetProgress(3, 4) gives 0.75, SetProgress(5, 4) gives 1.0, and a zero total cannot divide
      // by zero.
      totalCount = Math.Clamp(value: totalCount, min: 1, max: int.MaxValue);
      stepIndex = Math.Clamp(value: stepIndex, min: 0, max: totalCount);

      using (this.progressStepLock.Lock())
      {
        this.Progress = (double)stepIndex / totalCount;
      }
    }

    /// <summary>
    /// Empty while indeterminate; otherwise one decimal place, so 0.756 shows as 75.6 %.
    /// </summary>
    public string ProgressText => this.IsIndeterminate
      ? string.Empty
      : $"{this.progress * 100:0.0} %";

    public bool IsIndeterminate
    {
      get => this.isIndeterminate;
      set
      {
        if (this.SetProperty(ref this.isIndeterminate, value))
        {
          this.OnPropertyChanged(nameof(this.ProgressText));
        }
      }
    }

    /// <summary>
    /// Done exactly when FinishedAt has been stamped by reaching 1.
    /// </summary>
    public bool IsDone => this.FinishedAt.HasValue;

    public DateTime? FinishedAt
    {
      get => this.finishedAt;

      private set => this.finishedAt = value;
    }

    public event EventHandler ProgressChangedEvent
    {
      add => this.onProgressChanged += value;

      remove => this.onProgressChanged -= value;
    }

    public IProgressDetailStep AddSubStep(string text)
    {
      // The scope creates the sub-step as determinate, with this step as its parent.
      var subStep = this.progressBarScope.AddProgressStep(text, false, this);
      subStep.IndentLevel = this.IndentLevel + 1;
      this.subSteps.Add(subStep);
      return subStep;
    }

    public bool IsDisposed => this.isDisposed;

    /// <summary>
    /// Disposes the current object.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes the resource.
    /// </summary>
    /// <param name="disposing">If true indicates that this is called from dispose.</param>
    protected virtual void Dispose(bool disposing)
    {
      // Repeated calls do nothing after the first.
      if (!this.isDisposed)
      {
        if (disposing)
        {
          // Progress is forced to 1 and the sub-steps are disposed first, so all of them are done
          // before the scope removes done steps.
          this.Progress = MAX;
          foreach (var subStep in this.subSteps)
          {
            subStep.Dispose();
          }
          this.subSteps.Clear();
          this.progressBarScope.RemoveDoneSteps();
        }

        this.isDisposed = true;
      }
    }
  }
}

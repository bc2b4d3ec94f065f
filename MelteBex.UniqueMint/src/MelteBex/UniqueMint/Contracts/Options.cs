using System;
using System.Threading;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>Progress of a save: message, done, total.</summary>
public delegate void SaveProgressHandler(string message, long current, long total);

/// <summary>Progress of a read: objects read so far and the number known so far.</summary>
public delegate void ReadProgressHandler(long current, long total);

/// <summary>
/// Options of <see cref="IIntermediateRepository.SaveAsync"/>.
/// </summary>
public class SaveOptions
{
    public CancellationToken CancellationToken { get; init; }

    public SaveProgressHandler OnSaveProgress { get; set; }
}

/// <summary>
/// Options of <see cref="IIntermediateRepository.Read"/>.
/// </summary>
public class ReadOptions
{
    public CancellationToken CancellationToken { get; set; }

    /// <summary>When set, a cancellation is thrown at the next progress report instead of ending the read quietly.</summary>
    public bool ThrowOnProgressIfCancellationRequested { get; set; }

    public event ReadProgressHandler OnReadProgress;

    internal void ReportProgress(long current, long total)
    {
        if (ThrowOnProgressIfCancellationRequested)
        {
            CancellationToken.ThrowIfCancellationRequested();
        }

        OnReadProgress?.Invoke(current, total);
    }
}

/// <summary>
/// Which references a selective view or a diff takes into account: those between objects of the view, those leaving it, or both.
/// </summary>
[Flags]
public enum ReferenceConstraints
{
    Between = 1,
    External = 2,
    All = Between | External,
    Default = All,
}

// Stand-in for the package Sharpnado.TaskMonitor (not served): a task that is not awaited is watched, and when it ends
// whenCompleted is called on success or whenFaulted on a fault; a fault nobody handles is traced, never lost silently.
// Only the members the project calls.
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Sharpnado.Tasks
{
    /// <summary>A watched task.</summary>
    public interface ITaskMonitor
    {
        AggregateException Exception { get; }
    }

    /// <summary>Watches a task and calls back when it ends.</summary>
    public sealed class TaskMonitor : ITaskMonitor
    {
        private readonly Task _task;

        private TaskMonitor(Task task) => _task = task;

        public AggregateException Exception => _task.Exception;

        public static ITaskMonitor Create(Func<Task> taskSource, Action<ITaskMonitor> whenCompleted = null, Action<ITaskMonitor> whenFaulted = null)
        {
            Task task;
            try
            {
                task = taskSource();
            }
            catch (Exception e)
            {
                task = Task.FromException(e);
            }

            return Create(task, whenCompleted, whenFaulted);
        }

        public static ITaskMonitor Create(Task task, Action<ITaskMonitor> whenCompleted = null, Action<ITaskMonitor> whenFaulted = null)
        {
            var monitor = new TaskMonitor(task);
            _ = monitor.WatchAsync(whenCompleted, whenFaulted);
            return monitor;
        }

        /// <summary>Awaits the task on the caller's context, so the callbacks run where the task was started.</summary>
        private async Task WatchAsync(Action<ITaskMonitor> whenCompleted, Action<ITaskMonitor> whenFaulted)
        {
            try
            {
                await _task;
            }
            catch
            {
                // The outcome is read from the task below.
            }

            if (_task.IsFaulted)
            {
                if (whenFaulted != null)
                    whenFaulted(this);
                else
                    Trace.TraceError($"TaskMonitor: error in wrapped task{Environment.NewLine}{_task.Exception}");
            }
            else if (!_task.IsCanceled)
            {
                whenCompleted?.Invoke(this);
            }
        }
    }
}

/*
 * Keeps the progress of one step as a fraction from 0 to 1, with optional nested sub-steps, and is
 * used where no progress bar supplies its own steps. Counts arrive through SetProgress, which
 * turns them into the fraction, and the Progress setter marks completion and raises
 * ProgressChangedEvent. Disposing marks the step finished and passes the disposal on to each
 * sub-step.
 */
using System;
using System.Collections.Generic;
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public class SimpleProgressStep : IProgressDetailStep, IDisposable
    {
        public const double MIN = 0.0;
        public const double MAX = 1.0;
        private readonly IProgressDetailStep? _parentItem;
        private readonly List<IProgressDetailStep> _subSteps;
        public int Index => 0;

        private string _text = "";
        public string Text
        {
            get => _text;
            set => _text = value;
        }


        public SimpleProgressStep(string stepText = "")
        {
            Text = stepText;
            _subSteps = new List<IProgressDetailStep>();

        }

        public SimpleProgressStep(string stepText, bool isIndeterminate, IProgressDetailStep parentStep) : this(stepText)
        {
            _parentItem = parentStep;
            IsIndeterminate = isIndeterminate;
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set => _isSelected = value;
        }

        public double Min => MIN;

        public double Max => MAX;

        private double _progress;

        public double Progress
        {
            get => _progress;
            // Values at or above MAX are cut to 1.0 and record FinishedAt, which nothing in this
            // class resets, so IsDone stays true afterwards. Any assignment ends the indeterminate
            // state, and values below MIN are stored as given.
            set
            {
                _progress = value;

                if (value >= MAX)
                {
                    FinishedAt = DateTime.Now;
                    _progress = MAX;
                }
                IsIndeterminate = false;
                ProgressChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public string ProgressText
        {
            get
            {
                // Formats with the current culture, so 0.756 gives "75.6 %"; while the step is
                // indeterminate the text is empty.
                if (!IsIndeterminate)
                {
                    return $"{(Progress * 100):0.0} %";
                }
                return string.Empty;
            }
        }

        public event EventHandler? ProgressChangedEvent;
        public bool IsActive => true;
        public bool IsDone => FinishedAt.HasValue;

        private DateTime? _finishedAt;
        public DateTime? FinishedAt { get => _finishedAt; private set => _finishedAt = value; }
        /// <summary>
        /// A new step counts as indeterminate until its first progress value is set.
        /// </summary>
        private bool _isIndeterminate = true;

        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set => _isIndeterminate = value;
        }

        private int _indentLevel;

        public int IndentLevel
        {
            get => _indentLevel;
            set => _indentLevel = value;
        }

        /// <summary>
        /// Children start determinate and one indent level deeper, and they are disposed together
        /// with this step.
        /// </summary>
        public IProgressDetailStep AddSubStep(string text)
        {
            var newStep = new SimpleProgressStep(text, false, this);
            newStep.IndentLevel = IndentLevel + 1;
            _subSteps.Add(newStep);
            return newStep;
        }

        /// <summary>
        /// SetProgress(3, 4) gives 0.75; a total of 0 becomes 1, so SetProgress(5, 0) gives 1.0 and
        /// finishes the step.
        /// </summary>
        public void SetProgress(int stepIndex, int totalCount)
        {
            totalCount = Math.Clamp(totalCount, 1, int.MaxValue);
            stepIndex = Math.Clamp(stepIndex, 0, totalCount);
            Progress = (double)stepIndex / totalCount;
        }

        /// <summary>
        /// Setting the step to full raises the event and records FinishedAt before each sub-step is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            Progress = MAX;
            foreach (var step in _subSteps)
            {
                step.Dispose();
            }
        }
    }
}

/*
 * Counts steps toward a total and passes the counter itself to an IProgress sink on every step.
 */
using System;

namespace AlraNex.Connect.Common.ApiConnector.Contracts
{
    public class ConnectorProgress : ProgressCounter
    {
        private IProgress<ConnectorProgress> _progress;

        public ConnectorProgress(uint totalCount, IProgress<ConnectorProgress> progress)
        {
            _progress = progress;
            _totalCount = totalCount;
        }

        /// <summary>
        /// Gives a fraction rather than a percent: 3 of 4 gives 0.75, and a zero total gives NaN.
        /// </summary>
        public double PercentProgress => (double)Progress / TotalCount;

        public void AddStep()
        {
            if (Progress < TotalCount)
            {
                _itemProgress = _itemProgress + 1;
            }
            // Reports even when the cap blocked the increment.
            _progress.Report(this);
        }

        public void Reset(uint totalCount)
        {
            _totalCount = totalCount;
            _itemProgress = 0;
        }
    }
}

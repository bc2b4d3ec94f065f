/*
 * Sends step progress to the save options' OnSaveProgress callback as a text label plus current
 * and total counts. Init sets the label and total, IncreaseProgress advances under a lock, and
 * Done clears the counts and sends "done".
 */
using Nito.AsyncEx;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.UniqueMint.Contracts;
using System;

namespace AlraNex.Connect.Common.ApiConnector
{
    public class SaveOptionsProgress : ProgressCounter
    { 
        private MelteBex.UniqueMint.Contracts.SaveOptions _saveOptions;
        private readonly AsyncLock _lock = new AsyncLock();
        private string _description = string.Empty;

        public SaveOptionsProgress(MelteBex.UniqueMint.Contracts.SaveOptions saveOptions)
        {
            _saveOptions = saveOptions;
        }

        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// Starts a new phase with progress at zero and reports it at once.
        /// </summary>
        public void Init(string description, int totalSteps)
        {
            _description = description;
            _totalCount = (uint)totalSteps;
            _itemProgress = 0;
            Update();
        }

        public void IncreaseProgress()
        {
            using (_lock.Lock())
            {
                // Caps progress at the total: at 3 of 3 the value stays 3, but the callback still
                // fires.
                _itemProgress = _itemProgress < _totalCount ? ++_itemProgress : _totalCount;
                Update();
            }
        }

        public void Done()
        {
            _totalCount = 0;
            _itemProgress = 0;
            _saveOptions?.OnSaveProgress?.Invoke("done", 0, 0);
        }

        private void Update()
        {
            // Without a label the text is "2/5"; with the label "Saving" it is "Saving 2/5".
            if (String.IsNullOrEmpty(_description))
                _saveOptions?.OnSaveProgress?.Invoke($"{_itemProgress}/{_totalCount}", _itemProgress, _totalCount);
            else
                _saveOptions?.OnSaveProgress?.Invoke($"{_description} {_itemProgress}/{_totalCount}", _itemProgress, _totalCount);
        }
    }
}

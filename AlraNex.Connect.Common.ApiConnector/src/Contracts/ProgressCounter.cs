/*
 * Shared counter state: subclasses write the total and completed counts, and callers only read
 * them.
 */
namespace AlraNex.Connect.Common.ApiConnector.Contracts
{
    public abstract class ProgressCounter
    {
        protected uint _totalCount = 0;
        protected uint _itemProgress = 0;

        public uint TotalCount => _totalCount;
        public uint Progress => _itemProgress;
    }
}

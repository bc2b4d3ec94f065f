/*
 * Success constructor: stores the item and passes Success with the caller to the base.
 */
namespace AlraNex.Connect.Common.Net;

public partial class OperationResultItem<T>
{
    private OperationResultItem(T item, string caller) : base(OperationResultState.Success, caller)
    {
        Item = item;
    }
}

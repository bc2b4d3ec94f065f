/*
 * Adds a settable Name to ItemApi, giving named API objects a shared base.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	public abstract class ItemNameBase<T> : ItemApi<T>, IItemName<T>
	{
		public string Name { get; set; }
	}
}

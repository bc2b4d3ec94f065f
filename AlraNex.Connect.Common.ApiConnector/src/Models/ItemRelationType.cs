/*
 * A named relationship type with an integer id, flagged as default or not, under the
 * relationshiptypes API type.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using System.Diagnostics;

namespace AlraNex.Connect.Common.ApiConnector.Models
{
	[DebuggerDisplay("Id: {Id}, Name: {Name}, IsDefault: {IsDefault}")]
	public class ItemRelationType : ItemNameBase<int>, IRelationType<int>
	{
		public bool IsDefault { get; set; }
		public override string ApiType => "relationshiptypes";
	}
}

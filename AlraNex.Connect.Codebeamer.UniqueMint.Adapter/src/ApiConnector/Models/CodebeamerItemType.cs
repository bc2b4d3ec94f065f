/*
 * Item type whose Id and fields are set when it is built, with the project id passed to the base.
 * Its Key is its Name, and its ApiType is always "itemtypes".
 */
using System.Collections.Generic;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models
{
   public class CodebeamerItemType
      : ItemType<int>
   {
      public CodebeamerItemType(int projectId, int id, ICollection<IItemField<int>> fields) 
         : base(projectId)
      {
         Id = id;

         AddFields(fields);
      }

      /// <summary>
      /// The null-forgiving operator only silences the compiler, so Key is null while Name is
      /// unset.
      /// </summary>
      public override string Key => Name!;

      public override string ApiType => "itemtypes";
   }
}

/*
 * Extends the common relation with two settable integer targets, TargetId and TargetCommonItemId.
 * The constructor only passes the keys, the suspect flag and the relationship type name to the
 * base, so both targets stay zero until they are assigned.
 */
using AlraNex.Connect.Common.ApiConnector.Models;
using System;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models
{
   public class CodebeamerItemRelation : ItemRelation<int>
   {
      private Int32 _targetId;
      private int _targetCommonItemId;

      public CodebeamerItemRelation(string sourceKey, string targetKey, bool isSuspect, string relationShipTypeName)
        : base(sourceKey, targetKey, isSuspect, relationShipTypeName)
      { }

      public int TargetId 
      { 
         get => _targetId; 
         set => _targetId =value; 
      }

      public int TargetCommonItemId 
      { 
         get => _targetCommonItemId; 
         set => _targetCommonItemId = value; 
      }
   }
}

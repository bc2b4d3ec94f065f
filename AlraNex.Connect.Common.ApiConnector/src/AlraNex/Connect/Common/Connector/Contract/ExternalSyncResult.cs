/*
 * Carries three flags that describe the outcome of syncing one item, with value equality from the
 * record struct.
 */
using System.Text;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public record struct ExternalSyncResult
    {
        public bool ItemIsLocked { readonly get; set; }
        public bool FieldWritePermissionsError { readonly get; set; }
        public bool WarningOrError { readonly get; set; }

        /// <summary>
        /// Produces the record text form, for example ExternalSyncResult { ItemIsLocked = False,
        /// FieldWritePermissionsError = False, WarningOrError = False }.
        /// </summary>
        public override readonly string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("ExternalSyncResult");
            stringBuilder.Append(" { ");
            // PrintMembers always returns true, so the space before the closing brace is always
            // added.
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }
            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }

        private readonly bool PrintMembers(StringBuilder builder)
        {
            builder.Append("ItemIsLocked = ");
            builder.Append(ItemIsLocked.ToString());
            builder.Append(", FieldWritePermissionsError = ");
            builder.Append(FieldWritePermissionsError.ToString());
            builder.Append(", WarningOrError = ");
            builder.Append(WarningOrError.ToString());
            return true;
        }

    }
}

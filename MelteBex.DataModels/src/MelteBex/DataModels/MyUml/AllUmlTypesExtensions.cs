using System;
using MelteBex.DataModels.MyUml.Uml2;

namespace MelteBex.DataModels.MyUml;

/// <summary>
/// Conversions between <see cref="AllUmlTypes"/> and the type names used in meta info and mapping files.
/// </summary>
public static class AllUmlTypesExtensions
{
    /// <summary>The member name of the type, e.g. "Association".</summary>
    public static string ToStringFast(this AllUmlTypes umlType) => umlType.ToString();

    /// <summary>The type a name stands for; case-insensitive; null, empty, numeric or unknown names give <see cref="AllUmlTypes.NotSet"/>.</summary>
    public static AllUmlTypes ToUmlType(this string umlTypeName)
    {
        if (string.IsNullOrWhiteSpace(umlTypeName) || char.IsDigit(umlTypeName.Trim()[0]) || umlTypeName.Trim()[0] == '-')
        {
            return AllUmlTypes.NotSet;
        }

        return Enum.TryParse(umlTypeName.Trim(), true, out AllUmlTypes umlType) ? umlType : AllUmlTypes.NotSet;
    }
}

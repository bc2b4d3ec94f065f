/*
 * Positional record holding a baseline's integer Id and its Name, compared by value.
 */
using System.Runtime.CompilerServices;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;

public record CodebeamerBaseline(int Id, string Name);

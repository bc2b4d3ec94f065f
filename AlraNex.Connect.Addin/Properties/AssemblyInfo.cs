using System.Runtime.CompilerServices;

// The add-in's tests reach its internal classes (MenuItemStateEvaluator).
[assembly: InternalsVisibleTo("AlraNex.Connect.Addin.Tests")]

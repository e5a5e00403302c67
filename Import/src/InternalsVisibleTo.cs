// The tests reach the part's internal helpers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

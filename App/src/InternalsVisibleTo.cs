// The tests reach the program's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

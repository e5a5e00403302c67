using System.Runtime.CompilerServices;

// The tests and the README example reach the grid readers and the stereographic steps directly,
// since the classes that join them read their grid file names from the hidden string table.
[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Examples")]

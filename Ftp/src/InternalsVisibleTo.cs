using System.Runtime.CompilerServices;

// The tests ask the string table stand-in for the markers a scripted server must send back.
[assembly: InternalsVisibleTo("Tests")]

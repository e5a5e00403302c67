// Lets the tests reach the reader's token reader and the writer's Emit, which are internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

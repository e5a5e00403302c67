using System.Collections.Generic;

namespace App
{
    /// <summary>The drawing's symbol and code names: the symbol set for a kind of record (the
    /// key), -1 where none is set.</summary>
    public sealed partial class KeyNames
    {
        /// <summary>The code and the path a databook value starts with: none.</summary>
        public const short DefaultCode = 0;
        public const string DefaultPath = "";

        // The keys: the symbol of point records and of text records.
        public const int PointSymbol = 1;
        public const int TextSymbol = 2;

        /// <summary>The symbol a record gets when its kind has none.</summary>
        public const int DefaultSymbol = 0;

        public readonly Dictionary<int, int> Symbols = new Dictionary<int, int>();

        public int Lookup(int key)
        {
            int symbol;
            return this.Symbols.TryGetValue(key, out symbol) ? symbol : -1;
        }
    }
}

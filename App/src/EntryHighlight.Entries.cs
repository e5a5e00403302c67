using System.Collections.Generic;

namespace App
{
    internal sealed partial class EntryHighlight
    {
        private readonly List<EntryEventArgs> entries;

        public EntryHighlight(List<EntryEventArgs> entries)
        {
            this.entries = entries;
        }

        /// <summary>The entries highlighted, in the drawing's order.</summary>
        public List<EntryEventArgs> Entries { get { return this.entries; } }
    }
}

using System.Collections.Generic;

namespace App
{
    /// <summary>The drawing's line styles (records 101) in the order the drawing holds them,
    /// read by index: the style pickers' list.</summary>
    public sealed partial class KeyNames
    {
        private readonly List<RowItem> styles = new List<RowItem>();

        public int Count { get { return this.styles.Count; } }

        /// <summary>The style at index; null where the list has none.</summary>
        public RowItem GetItem(int index)
        {
            return index >= 0 && index < this.styles.Count ? this.styles[index] : null;
        }

        /// <summary>Reads the line style record at position and adds it to the list.</summary>
        public void Load(IPathStream stream, long position)
        {
            RowItem style = new RowItem();
            style.Load(stream, position);
            this.styles.Add(style);
        }
    }
}

using System.Collections;

namespace App
{
    /// <summary>
    /// A databook: the values typed into the text boxes that keep one (HistoryTextBox with a
    /// positive id), each an entry whose Label is the value, to be picked again. The program's
    /// context keeps one per id for the run (DataImporter.GetHistoryList).
    /// </summary>
    public sealed class HistoryList
    {
        private readonly ArrayList items = new ArrayList();

        public ArrayList Items { get { return this.items; } }

        /// <summary>The entry whose label is label and, where one is given, whose description is
        /// description.</summary>
        public bool TryFind(string label, string description, out ConfigEntry entry)
        {
            foreach (ConfigEntry item in this.items)
            {
                if (item.Label == label && (description == null || item.Description == description))
                {
                    entry = item;
                    return true;
                }
            }
            entry = null;
            return false;
        }
    }
}

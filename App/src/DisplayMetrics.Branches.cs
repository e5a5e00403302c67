using System.Collections;
using System.Linq;

namespace App
{
    internal static partial class DisplayMetrics
    {
        /// <summary>Adds the names of the layer's branches (its named line records, each name
        /// once) to found, in the layer's order, or sorted.</summary>
        public static void GetLayerColumnName(Project layer, ArrayList found, bool sorted)
        {
            foreach (ListRecord line in layer.Records.OfType<ListRecord>())
            {
                if (line.Name.Length > 0 && !found.Contains(line.Name))
                {
                    found.Add(line.Name);
                }
            }
            if (sorted)
            {
                found.Sort();
            }
        }

        /// <summary>The layer's branch (line) of that name; null where none has it.</summary>
        public static ListRecord FindBranchByName(Project layer, string name)
        {
            foreach (ListRecord line in layer.Records.OfType<ListRecord>())
            {
                if (line.Name == name)
                {
                    return line;
                }
            }
            return null;
        }
    }
}

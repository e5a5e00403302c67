using System.Collections.Generic;

namespace App
{
    /// <summary>The drawing's recorded names, each with its index.</summary>
    public sealed class ReplayRecorder
    {
        public readonly List<string> Names = new List<string>();

        /// <summary>The index of name (-1 when it is not recorded).</summary>
        public int FindIndex(string name)
        {
            return this.Names.IndexOf(name);
        }
    }
}

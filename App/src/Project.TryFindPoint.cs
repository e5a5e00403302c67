namespace App
{
    public sealed partial class Project
    {
        /// <summary>The point with the id; none for id 0, which no stored point has.</summary>
        public bool TryFindPoint(uint id, bool ignoreCase, bool skipDeleted, out EntryEventArgs point)
        {
            point = null;
            foreach (object item in this.Entries)
            {
                EntryEventArgs candidate = item as EntryEventArgs;
                if (id != 0u && candidate != null && candidate.Id == id && !(skipDeleted && candidate.IsDeleted))
                {
                    point = candidate;
                    return true;
                }
            }
            return false;
        }
    }
}

namespace App
{
    public sealed partial class Project
    {
        /// <summary>The point with the id (a traverse's chosen point).</summary>
        public bool TryGetSelection(uint id, out EntryEventArgs entry)
        {
            foreach (object item in this.Entries)
            {
                EntryEventArgs candidate = item as EntryEventArgs;
                if (candidate != null && candidate.Id == id)
                {
                    entry = candidate;
                    return true;
                }
            }
            entry = null;
            return false;
        }
    }
}

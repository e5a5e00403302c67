namespace App
{
    public partial class FolderNode
    {
        /// <summary>The user who made the point (the new-item dialog's record); not written to
        /// the record.</summary>
        public string Owner = "";

        public void Assign(string user)
        {
            this.Owner = user ?? "";
        }
    }
}

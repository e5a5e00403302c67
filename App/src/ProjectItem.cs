namespace App
{
    /// <summary>
    /// A traverse (record 312) under the name the list screens give the item they make through
    /// the new-item dialog (ItemModel.CreateItem), with the user who made it. The user is not
    /// written to the record.
    /// </summary>
    public sealed class ProjectItem : PassRecord
    {
        public string Owner = "";

        public void SetOwner(string user)
        {
            this.Owner = user ?? "";
        }
    }
}

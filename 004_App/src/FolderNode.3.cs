namespace App
{
    public partial class FolderNode
    {
        public void Assign(string user)
        {
        }
    }
}

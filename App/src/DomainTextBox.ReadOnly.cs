namespace App
{
    public partial class DomainTextBox
    {
        /// <summary>Whether the box only shows its text (ReadOnly).</summary>
        public bool IsReadOnly { get { return this.ReadOnly; } set { this.ReadOnly = value; } }
    }
}

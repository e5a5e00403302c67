namespace App
{
    internal partial class IValueEditor
    {
        /// <summary>Whether the box only shows its value (ReadOnly).</summary>
        public bool IsReadOnly { get { return this.ReadOnly; } set { this.ReadOnly = value; } }
    }
}

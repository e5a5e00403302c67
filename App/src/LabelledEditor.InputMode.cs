namespace App
{
    /// <summary>The kind of value edited under the name the detail screen sets it by (Mode).</summary>
    internal partial class LabelledEditor
    {
        public new EditMode InputMode { get { return Mode; } set { Mode = value; } }
    }
}

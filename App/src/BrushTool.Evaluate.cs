namespace App
{
    /// <summary>The object's value as the line panel takes it when no line or arc is picked: its
    /// length.</summary>
    public abstract partial class BrushTool
    {
        public double Evaluate()
        {
            return this.GetLength();
        }
    }
}

namespace App
{
    /// <summary>An angle editor (AngleIndicator) whose unit the data transfer panel sets as
    /// TableInfo.</summary>
    internal partial class ValueEditor : AngleIndicator
    {
        public int TableInfo { get { return this.AngleUnit; } set { this.AngleUnit = value; } }
    }
}

namespace App
{
    public partial class PassRecord
    {
        /// <summary>The station the traverse starts from (stored at the end of its record).</summary>
        public Point2D Station;
    }
}

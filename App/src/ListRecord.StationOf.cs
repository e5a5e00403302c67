namespace App
{
    public partial class ListRecord
    {
        /// <summary>The station of the vertex at index: the length of the line from its first
        /// vertex to it, arcs along their curve.</summary>
        public double StationOf(int index)
        {
            double station = 0d;
            System.Collections.Generic.List<PathPiece> pieces = this.GetPieces();
            for (int i = 0; i < index && i < pieces.Count; i++)
            {
                station += pieces[i].Length;
            }
            return station;
        }
    }
}

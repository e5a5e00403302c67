namespace Import
{
    /// <summary>
    /// Where AlignmentPlotter sketches a template: the caller's drawing (its map or a preview)
    /// implements it. Coordinates are drawing units; PixelsToUnits turns a screen distance into them.
    /// </summary>
    public abstract class DrawingSurface
    {
        public abstract void DrawLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, int layer, short width, float patternScale, LineStyle style);

        /// <summary>Adds a vertex to the outline being sketched.</summary>
        public abstract void AddVertex(double x, double y, double z);

        public abstract void DrawText(string text, double x, double y, double z, int size, bool selected, bool centered, LineStyle style);

        public abstract double PixelsToUnits(int pixels);

        /// <summary>Draws a point symbol; id gives back the point the surface made.</summary>
        public abstract void DrawPoint(double x, double y, double z, string name, string code, ReadOptions height, short symbol, short color, short layer, short size, LineStyle style, TextMode label, bool selected, ref short id);
    }

    public enum LineStyle
    {
        Solid,
        DashDot
    }

    /// <summary>Whether a point's name is written beside it.</summary>
    public enum TextMode
    {
        Default,
        NoLabel
    }
}

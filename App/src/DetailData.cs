namespace App
{
    /// <summary>The display settings of a drawn feature that ItemStorage.WriteDetailElement writes.</summary>
    internal struct DetailData
    {
        public int Id;
        public int Kind;
        public bool ShowLabel;
        public bool ShowSymbol;
        public bool Locked;
        public int Style;
        public int Symbol;
        public bool Filled;
        public double Scale;
        public double Size;
        public OffsetSetting Offset;
        public bool ShowDistance;
        public bool ShowArea;
        public bool ShowAngle;
        public bool ShowHeight;
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
        public bool UseTolerance;
        public double Tolerance;
        public double Spacing;
        public int LineType;
        public int LineWidth;
        public int FillType;
        public int Font;
        public int FontSize;
        public int TextColor;
        public int HorizontalAlignment;
        public int VerticalAlignment;
        public int Precision;
        public double Rotation;
        public int Layer;

        /// <summary>An offset and whether it is in use.</summary>
        public struct OffsetSetting
        {
            public bool Enabled;
            public double Value;
        }
    }
}

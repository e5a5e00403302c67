using App.Resources;

namespace App
{
    /// <summary>
    /// An entry (record 300) as a drawn object of the map: a point drawn with its name and code,
    /// picked by a box round its position, and written by Bind. Created and changed carry the user
    /// who made and last changed it in this session.
    /// </summary>
    public partial class EntryEventArgs
    {
        /// <summary>Made in this session and not stored yet.</summary>
        public bool IsNew;

        public string CreatedBy = "";
        public string ModifiedBy = "";

        public override int GetRecordType()
        {
            return 300;
        }

        /// <summary>The entry's position under the names the map tools use.</summary>
        public ref Point2D Point { get { return ref this.Position; } }
        public ref Point2D Center { get { return ref this.Position; } }

        /// <summary>The text the entry is shown by: its name.</summary>
        public string Text { get { return this.Name; } set { this.Name = value ?? ""; } }

        public override int PointCount { get { return 1; } }

        public void SetCreatedBy(string user)
        {
            this.CreatedBy = user ?? "";
            this.ModifiedBy = this.CreatedBy;
            this.IsModified = true;
        }

        public void SetModifiedBy(string user)
        {
            this.ModifiedBy = user ?? "";
            this.IsModified = true;
        }

        /// <summary>Writes the entry to the open drawing (none: nothing).</summary>
        public void Bind(IPathStream store)
        {
            if (store != null)
            {
                this.Save(store);
            }
        }

        /// <summary>Draws the point, unless it is hidden (IsVisible clear).</summary>
        protected override bool Paint(DataImporter session, ItemListView view, UpdateMode mode)
        {
            if (!this.IsVisible)
            {
                return false;
            }
            short id = 0;
            DrawMode symbol = this.IsReference ? DrawMode.Reference : this.Filter == FilterKind.Standard ? DrawMode.Symbol : DrawMode.Normal;
            return view.DrawPoint(this.Position.X, this.Position.Y, this.Position.Z.Value, this.Name, this.Code, this.Position.Z, 6, -1, -1, 1, mode, symbol, false, ref id);
        }

        public override bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            return Geometry.Contains(this.Position, bounds);
        }

        public override BoundingBox GetBounds()
        {
            return Geometry.BoundsOf(this.Position, this.Position);
        }

        public override bool FindNearest(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            return NearestAt(this.Position, x, y, out nearestX, out nearestY, out elevation, out station, out offset);
        }
    }
}

namespace App
{
    public partial class EntryEventArgs
    {
        /// <summary>The point's stored position: the reference a measurement of it is compared
        /// with.</summary>
        public ref Point2D Reference { get { return ref this.Position; } }
        public ref Point2D Range { get { return ref this.Position; } }
    }
}

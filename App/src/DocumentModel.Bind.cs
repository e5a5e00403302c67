namespace App
{
    public partial class DocumentModel
    {
        /// <summary>Writes the profile's record to the drawing (Save), when one is open.</summary>
        public void Bind(IPathStream store)
        {
            if (store != null)
            {
                this.Save(store);
            }
        }

        public sealed partial class HeadingOptions
        {
            /// <summary>The unit distances are entered in (DistanceUnit).</summary>
            public int Distance { get { return this.DistanceUnit; } }
        }
    }
}

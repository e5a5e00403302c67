namespace App
{
    public partial class ContactTrack
    {
        /// <summary>Keeps what the station setup (DataImporter.Channel) holds of a track: its unit,
        /// whether it is active, its label and notes, its point and its orientation.</summary>
        public void CopyFrom(FrameDecoder station)
        {
            this.Category = station.Unit;
            this.IsActive = station.IsActive;
            this.Label = station.Label;
            this.Notes = station.Notes;
            this.Origin = station.Origin;
            this.Azimuth = station.Orientation;
        }
    }
}

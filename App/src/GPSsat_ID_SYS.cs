namespace App
{
    /// <summary>Satellite system a satellite number belongs to (LSESat.GsatSystem); LSESatView
    /// keeps one used-in-solution count for each.</summary>
    public enum GPSsat_ID_SYS
    {
        GpsNAVSTAR,
        GpsGLONASS,
        GpsSBAS,
        GpsGALILEO,
        GpsBEIDOU
    }
}

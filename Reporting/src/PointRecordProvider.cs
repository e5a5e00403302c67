/*
 * Declares an indexed callback that yields one paired GPS/XYZ point record.
 */
namespace Reporting
{
    /// <summary>
    /// C# requires all nine out values to be assigned, even when the callback returns false.
    /// </summary>
    public delegate bool PointRecordProvider(
        int index, 
        out string sGPSPointName, 
        out PointXYZ pECEF, 
        out GpsPosition pGPS, 
        out string sXYZPointName, 
        out Point3D pXYZ, 
        out double dHres, 
        out double dVres, out bool bUseHoriz, out bool bUseVert);
}

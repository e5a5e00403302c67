/*
 * Declares a callback that returns a whole datum, ellipsoid and projection definition in one call.
 */
namespace Reporting
{
    /// <summary>
    /// Its return type is void, so all 26 values come back through out parameters, and every
    /// implementation must assign each of them before returning normally.
    /// </summary>
    public delegate void ProjectionDefinitionReader(
        out string Name, 
        out string Datum_Name, 
        out double Datum_ShiftX, 
        out double Datum_ShiftY, 
        out double Datum_ShiftZ, 
        out double Datum_RotX, 
        out double Datum_RotY, 
        out double Datum_RotZ, 
        out double Datum_Scale, 
        out string Ellipsoid_Name, 
        out double Ellipsoid_A, 
        out double Ellipsoid_InvF, 
        out string Projection_Name, 
        out string Projection_Type, 
        out string Projection_Codex, 
        out double LatOr, 
        out double LonOr,
        out double FalseE, 
        out double FalseN, 
        out double Scale, 
        out double LatSP1, 
        out double LatSP2, 
        out int Datum_Type, 
        out double Datum_RotPointX, 
        out double Datum_RotPointY, 
        out double Datum_RotPointZ);
}

/*
 * Declares the delegate types through which report exporters pull data from their host, plus a few
 * small enums. Most getters follow a count-then-index pattern: one delegate reports how many items
 * exist, and an index-based getter returns one record through out parameters. ObservationExporter
 * uses MeasurementCountGetter and MeasurementStateGetter this way, and PointListExporter uses
 * ScaleGetter. Other delegates push data back as callbacks, convert between grid and geodetic
 * coordinates, or look up names and ids. No state is kept here; behaviour comes entirely from the
 * methods the host binds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Reporting
{
  /// <summary>
  /// [Flags] lets members combine bitwise, so Option1 | Option4 is 5 and HasFlag(Option4) is true
  /// for it; None, being 0, adds nothing to a combination.
  /// </summary>
  [Flags]
  public enum 
    PointFlags
  {
    None = 0,
    Option1 = 1, Option2 = 2,
    Option4 = 4, Option8 = 8
  }
  public delegate
    void AlignmentVertexCallback(uint iAlignment, List<Point3D> lstVertexes, bool bParabola);
  public delegate
    void StationDeviationCallback(uint iAlignment, StationValue dNewStartStation, double dXstart, double dYstart, double dAzimuth, double dLength,
    double dStartRadius, double dEndRadius, double dParA, out double dDeviation);
  public delegate
    void MeasurementRecordCallback(int MeasIdx, out int mode, out uint iStationID, out string sStationName, out string sBSPointName, out Point3D StationPos,
    out double dIH, out DateTime dtaMeas, out List<uint> lstIDs, out bool bError);
  
  public delegate
    void SurfaceCallback(object surf);
  public delegate
    void GpsModelCallback(int MeasIdx, out int iGPSModelID, out string sGPSName, out string sGPSL1, out string sGPSL2, out int iEpoch,
    out int iQuality, out DateTime UTCDateTimeBegin);
  public delegate
    void PolylineCallback(ArrayList X, ArrayList Y, bool bClosed);
  /// <summary>
  /// PointListExporter uses the int result as its loop count, from 0 up to that value; the out
  /// value is a separate scale factor.
  /// </summary>
  public delegate
    int ScaleGetter(out double dScale);
  /// <summary>
  /// The bool reports success; C# still forces every out coordinate to be assigned, so callers
  /// check the result before trusting them.
  /// </summary>
  public delegate
    bool GridToGeodeticConverter(double dE, double dN, StationValue dZ, out double dLat, out double dLon, out double dHeight);
  public delegate
    void AlignmentNamesCallback(string sMainAxis, string sPolyline);
  
  public delegate
    object StationLabelProvider(uint iAlignment, double dStat, string sDesc);
  /// <summary>
  /// ObservationExporter calls this once per index and compares only iTypeMeas against a fixed
  /// code.
  /// </summary>
  public delegate
    void MeasurementStateGetter(int iMeasIdx, out int iTypeMeas, out int iState);
  
  public delegate
    bool SurfaceTriangleGetter(int index, out Point3D[] vertexes, out Color color);
  public delegate
    uint AlignmentIdResolver(string sName, double dStartStation);
  /// <summary>
  /// CountProvider, ItemCountProvider and ValueProvider share one parameterless int signature, yet
  /// they are distinct types, so an instance of one cannot be assigned to another without wrapping.
  /// </summary>
  public delegate
    int CountProvider();
  public delegate
    void GeoidModeGetter(out int iHorizMode, out int iVertMode, out string HorizMode, out string HorizModeDesc, out string VertMode, out string VertModeDesc, out string Geoid);
  public delegate
    void PointCountGetter(out int iPointCount);
  public delegate
    void CodeStyleCallback(string sCode, string sDescription, Color sColor);
  public delegate
    bool ParcelGetter(int index, out List<Point3D> vertexes, out string sParcelName, out double dArea, out bool bClosedPolygon);
  
  public delegate
    bool StakeoutPointGetter(int iIndex, out int iType, out string sTargetPoint, out string sStakePoint, out Point3D pTargetPos, out Point3D pStakePos);
  public delegate
    void PointDetailsGetter(int MeasIdx, out string sPointName, out double dX, out double dY, out double dZ, out double dECEFX, out double dECEFY,
    out double dECEFZ, out double dLat, out double dLon, out double dH, out uint iIDPointA, out uint iIDPointB, out string sPointA, out string sPointB,
    out int iPosToLineAB, out double dDistFromA, out double dDistFromB, out double HeightDiffFromA, out double HeightDiffFromB, out bool bError, out bool bDeleted);
  public delegate
    void PointWriteCallback(string sPointName, string sPointCode, string sPointDesc, double dX, double dY, double dZ, double dLat, double dLon, double dHeight);
  public delegate
    void AlignmentElementCallback(uint iAlignment, double dStat, double dElev, double dSlopeIn, double dSlope, double dLength, bool bParabola);
  public delegate
    void SurfaceTriangleVertexGetter(int indexSurface, int indexTriangle, out GpsPosition GPSPos1, out GpsPosition GPSPos2, out GpsPosition GPSPos3);
  public delegate
    void ValueCallback(int iValue);
  public delegate
    int ItemCountProvider();
  public delegate
    object CrossSectionValueGetter(object xsec, string sName);
  /// <summary>
  /// Mirrors GridToGeodeticConverter in the other direction, returning the vertical value as a
  /// StationValue instead of taking one.
  /// </summary>
  public delegate
    bool GeodeticToGridConverter(double dLat, double dLong, double dHeight, out double dE, out double dN, out StationValue dZ);
  /// <summary>
  /// Automatic is 0, which is also the value of an uninitialised field of this type, and likewise
  /// for HorizontalAlignment.
  /// </summary>
  public enum 
    TextAlignment
  {
    Automatic = 0,
    Top = 1,
    Center = 2,
    Bottom = 3,
    Justify = 4
  }
  public delegate
    void TriangleCallback(uint iIDSurface, double dX1, double dY1, double dZ1, double dX2, double dY2, double dZ2, double dX3, double dY3,
    double dZ3);
  /// <summary>
  /// PointRecordCallback and PointDetailedCallback have identical parameter lists, so one method
  /// can be bound to either, but an instance of one does not convert to the other.
  /// </summary>
  public delegate
    void PointRecordCallback(int PointIdx, out uint iPointID, out short PointType, out string sPointName, out string sPointCode, out string sPointDesc,
    out double dX, out double dY, out double dZ, out double dLat, out double dLon, out double dHeight, out double dECEFX, out double dECEFY, out double dECEFZ,
    out DateTime dtDateTime, out bool bDeleted, out bool bError);
  public delegate
    void SurfaceIdResolver(string sName, out uint iIDSurface);
  
  /// <summary>
  /// Reports the count through an out parameter rather than a return value; ObservationExporter
  /// reads it once before its reverse loop.
  /// </summary>
  public delegate
    void MeasurementCountGetter(out int iMeasCount);
  public delegate
    void CountGetter(out int iCount);
  public delegate
    void AlignmentTypeCallback(uint iAlignment, int iType);
  public delegate
    void PointLineInfoGetter(string sPointCode, uint iPointID, out int iLineNum, out bool bIsFirstPoint, out bool bIsLastPoint, out bool bIsFirstArcPoint, out bool bIsArcPoint);
  
  public delegate
    bool FileNameResolver(uint iID, out string sFileName);
  public delegate
    void Polyline3DCallback(ArrayList X, ArrayList Y, ArrayList Z, bool bClosed);
  public delegate
    void MeasurementNoteGetter(int MeasIdx, out string sCode, out string sNota, out DateTime dtaNota, out short iType);
  
  public delegate
    void PointDetailedCallback(int PointIdx, out uint iPointID, out short PointType, out string sPointName, out string sPointCode, out string sPointDesc,
    out double dX, out double dY, out double dZ, out double dLat, out double dLon, out double dHeight, out double dECEFX, out double dECEFY, out double dECEFZ,
    out DateTime dtDateTime, out bool bDeleted, out bool bError);
  public delegate
    int ValueProvider();
  public delegate
    ArrayList PointReferenceResolver(uint PointID, bool bCheckDeleted);
  /// <summary>
  /// The named codes are not contiguous and their listing order has no effect on their values;
  /// casting an unlisted int such as 6 still compiles and yields an unnamed value.
  /// </summary>
  public enum 
    ObservationKind
  {
    Value0 = 0,
    Value1 = 1, Value3 = 3,
    Value5 = 5, Value8 = 8,
    Value2 = 2, Value4 = 4, Value12 = 12, Value14 = 14,
    Value11 = 11, Value13 = 13,
    Value15 = 15, Value18 = 18,
    Value21 = 21, Value23 = 23,
    Value25 = 25, Value28 = 28,
    Value31 = 31
  }
  public enum 
    HorizontalAlignment
  {
    Automatic = 0,
    Left = 1,
    Center = 2,
    Right = 3
  }
  /// <summary>
  /// Disabled is 0, so a default-initialised ToggleState reads as Disabled.
  /// </summary>
  public enum 
    ToggleState
  {
    Disabled = 0,
    Enabled = 1
  }
  public delegate
    void MeasurementAnglesGetter(int MeasIdx, out double dHA1, out double dVA1, out double dSD1, out double dHA2, out double dVA2, out double dSD2);
  public delegate
    void SurfacePointCallback(object surf, double dX, double dY, string sCodee, bool bSave);
  
  /// <summary>
  /// Number is 0 and so is the default ValueKind.
  /// </summary>
  public enum 
    ValueKind
  {
    Number = 0, DateTime = 1, Boolean = 2, String = 3, Error = 4
  }
  public delegate
    void DatumCountGetter(out int iDatumCount);
  public delegate
    void SurfaceSelectCallback(uint iIDSurface);
  
  public delegate
    void SurfaceInfoGetter(int indexSurface, out int iTriangleCount, out string surfaceName, out Color colorSurface);
  
  public delegate
    int IdValueProvider(uint iID);
}

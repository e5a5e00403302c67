/*
 * Declares the delegate types through which a caller obtains data one record at a time: the caller
 * passes an integer index and each implementation returns the record's fields through out
 * parameters. The file also declares a three-value status enum.
 */
using System;
using System.Drawing;

namespace Reporting
{
	/// <summary>
	/// C# requires an implementation to assign every out parameter before it returns, including the
	/// error and deleted flags, even for an index it cannot serve.
	/// </summary>
	public delegate void MeasurementDetailsGetter ( int MeasIdx, bool bAdjustMeasureOffset, out uint iPointID, out uint iStationID, out string sPointName, out string sPointCode, out string sStationName, out string sPointDesc,  out double dHA, out double dVA, out double dSD, out double dHP, out double dIH, out double dHACorr, out bool bError, out bool bDeleted, out DateTime dtaMeas, out Point3D pStaz, out Point3D pPoint, out string sTargetType, out double dPPM, out double dOffsetDistance, out double dOffsetVertical, out double dOffsetOffset, out int iMeasureMode);

	/// <summary>
	/// Fills in a point, its station, and a reference, together with the quality figures and
	/// satellite counts, for the given index and ground flag.
	/// </summary>
	public delegate void GnssMeasurementCallback ( 
										int MeasIdx, 
										bool bPointOnGround,
										
										out uint iPointID,
										out string sPointName,
										out string sPointNameref,
										out string sPointCode,
										out string sPointDesc,
										
										out string sStationName,
										out double dXStation,
										out double dYStation,
										out double dZStation,
										
										out double dX,
										out double dY,
										out double dZ,
										out double dLat,
										out double dLon,
										out double dH,
										
										out double dECEFX,
										out double dECEFY,
										out double dECEFZ,

										out double dLatRef,
										out double dLonRef,
										out double dHRef,
										
										out double dECEFXref,
										out double dECEFYref,
										out double dECEFZref,

										out double dIH,
										out double dIHref,
										
										out double dHRMS,
										out double dVRMS,
										
										out double dPDOP,
										out double dGDOP,
										out double dQxx,
										out double dQxy,
										out double dQxz,
										out double dQyy,
										out double dQyz,
										out double dQzz,

										out int iNSat,
										out int iNSatGLS,

										out bool bError,
										out bool bDeleted,
										out DateTime dtaMeas);

	/// <summary>
	/// Unlike the two measurement delegates, this one returns a bool alongside its vertex array,
	/// colour and code.
	/// </summary>
	public delegate bool VertexGroupCallback (
										int index,
										out Point3D[] vertexes, 
										out Color color,
										out string code
										);

	public enum MeasurementStatus
	{
		/// <summary>
		/// Unknown is the first member, so it is the default value of an unassigned
		/// MeasurementStatus.
		/// </summary>
		Unknown,
		Primary,
		Secondary
	}
}

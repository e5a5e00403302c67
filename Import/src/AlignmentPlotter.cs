/*
 * Plots a chain of alignment elements on a drawing surface as one polyline from the origin,
 * mirrored horizontally by the sign of direction. Draw walks Elements twice. The first pass draws
 * each segment and highlights the selected one. The second restarts at the origin to build the
 * vertex list, place text labels and mark the marker point. Both passes stop at the first Marker,
 * so later elements are never plotted.
 */
using System;
using System.Collections.Generic;
namespace Import
{ 
public sealed class AlignmentPlotter
	{
public string Title;
public float StartOffset;
public List<AlignmentElement> Elements;
public AlignmentPlotter()
	{
Title = "";
StartOffset = 0;
Elements = new List<AlignmentElement>();
}
	/// <summary>
	/// direction multiplies every horizontal step, so -1 mirrors the plot about x = 0 while
	/// vertical steps keep their sign.
	/// </summary>
	public void Draw(DrawingSurface surface, AlignmentElement selected, int direction)
	{
double x = 0;
double y = 0;
double length;
short color;
short width;
foreach(var element in Elements)
{
if(element == selected)
{
color = 0;
// The selected element uses color 0 at twice the scaled width; all others use color 7 at the
// scaled width.
width = (short)(2*Shared.Scale);
}
else
{
color = 7;
width = (short)Shared.Scale;
}
if(element.Kind == ElementKind.Line)
{
surface.DrawLine(x, y, 0, x + element.X * direction, y + element.Y, 0, color, 1, width, 1f, LineStyle.Solid);
x += element.X * direction;
y += element.Y;
}
else if(element.Kind == ElementKind.Arc)
{
// An Arc rises X * Grade over a run of X; for example X = 10, Grade = 0.02 moves the pen 10 across
// and 0.2 up.
surface.DrawLine(x, y, 0, x + element.X * direction, y + element.X * element.Grade, 0, color, 1, width, 1f, LineStyle.Solid);
x += element.X * direction;
y += element.X * element.Grade;
}
else if(element.Kind == ElementKind.Marker)
{
// Arm length is the horizontal distance reached so far, or 5 at the origin; after a Line with X =
// 10 and direction -1, both arms end at x = -20.
length = Math.Abs(x);
if(length == 0)
{
length = 5;
}
surface.DrawLine(x, y, 0, x + length * direction, y + length * element.LeftOffset, 0, color, 1, width, 1f, LineStyle.Solid);
surface.DrawLine(x, y, 0, x + length * direction, y - length * element.RightOffset, 0, color, 1, width, 1f, LineStyle.Solid);
break;
}
}
// Restarting at the origin keeps these vertices aligned with the segments drawn above.
x = 0;
y = 0;
surface.AddVertex(x, y, 0);
foreach(var element in Elements)
{
bool isSelected = element == selected;
if(element.Kind == ElementKind.Line)
{
x += element.X * direction;
y += element.Y;
surface.AddVertex(x, y, 0);
if(element.Text.Length > 0)
{
// Labels sit 5 scaled pixels above the end point, converted to drawing units by the surface.
surface.DrawText(element.Text, x, y + surface.PixelsToUnits(5*Shared.Scale), 0, 6, isSelected, true, LineStyle.DashDot);
}
}
else if(element.Kind == ElementKind.Arc)
{
x += element.X * direction;
y += element.X * element.Grade;
surface.AddVertex(x, y, 0);
if(element.Text.Length > 0)
{
surface.DrawText(element.Text, x, y + surface.PixelsToUnits(5*Shared.Scale), 0, 6, isSelected, true, LineStyle.DashDot);
}
}
else if(element.Kind == ElementKind.Marker)
{
short markerId = 0;
surface.DrawPoint(x, y, 0, "", "", default(ReadOptions), (short)0, (short)0, (short)0, (short)1, LineStyle.Solid, TextMode.NoLabel, false, ref markerId);
// The arms' ends, with the same length as in the drawing pass.
length = x == 0 ? 5 : Math.Abs(x);
surface.AddVertex(x + length * direction, y + length * element.LeftOffset, 0);
surface.AddVertex(x + length * direction, y - length * element.RightOffset, 0);
break;
}
}
short startId = 0;
surface.DrawPoint(StartOffset * direction, 0, 0, "", "", default(ReadOptions), (short)0, (short)0, (short)0, (short)1, LineStyle.Solid, TextMode.Default, false, ref startId);

  // Fixed dash-dot vertical line through the origin, from y = 3 to y = -3.
  surface.DrawLine(0,3,0,0,-3,0,7,1,1,1,LineStyle.DashDot);
}
}
public sealed class AlignmentElement
	{
public string Text;
public ElementKind Kind;
public float X;
public float Y;
public float Grade;
public float LeftOffset;
public float RightOffset;
public bool IsClosed;
public AlignmentElement()
	{
Text = "";
Kind = ElementKind.Line;
X = 0;
Y = 0;
Grade = 0;
LeftOffset = 0;
RightOffset = 0;
IsClosed = false;
}
	public void CopyFrom(AlignmentElement source)
	{
Text = source.Text;
Kind = source.Kind;
X = source.X;
Y = source.Y;
Grade = source.Grade;
LeftOffset = source.LeftOffset;
RightOffset = source.RightOffset;
IsClosed = source.IsClosed;
}
	/// <summary>
	/// Gives only this element's own displacement, without direction or earlier elements; a Marker
	/// has none, so it yields zeros and false.
	/// </summary>
	public bool TryGetPoint(out double x, out double y)
	{
if(Kind == ElementKind.Line)
{
x = X;
y = Y;
return true;
}
if(Kind == ElementKind.Arc)
{
x = X;
y = X * Grade;
return true;
}
x = 0;
y = 0;
return false;
}
}
public delegate void SurfaceAction(object surf);
public delegate uint GetAlignmentId(string sName, double dStartStation);
public delegate void ProfileVertexHandler(uint iAlignment, double dStat, double dElev, double dSlopeIn, double dSlope, double dLength, bool bParabola);
public delegate string[] LookupNamesHandler(int iID);
public delegate void PointCodeHandler(object surf, double dX, double dY, string sCodee, bool bSave);
public delegate object StationPointFactory(uint iAlignment, double dStat, string sDesc);
public delegate void VertexListHandler(uint iAlignment, List<TrackEntry> lstVertexes, bool bParabola);
/// <summary>
/// Line steps by X and Y, Arc by X with slope Grade, and Marker ends the plot with two arms.
/// </summary>
public enum ElementKind
	{
Line,
Arc,
Marker
}
public delegate void DeviationCalculator(uint iAlignment, ReadOptions dNewStart, double dXstart, double dYstart, double dAzimuth, double dLength, double dStartRadius, double dEndRadius, double dParA, out double dDeviation);
public delegate object SectionNameResolver(object xsec, string sName);
}

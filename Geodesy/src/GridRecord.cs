/*
 * Plain value type holding one grid's header fields (origin, size, cell dimensions, rotation,
 * scale, byte order, flags) with raw payload bytes.
 */
using System;

namespace Geodesy
{
public struct GridRecord
{
	public char[] Label;

	public int Index;

	public short Code;

	public double OriginX;

	public double OriginY;

	public int Rows;

	public int Columns;

	public double CellWidth;

	public double CellHeight;

	public double Rotation;

	public double Scale;

	public bool IsValid;

	public bool IsLittleEndian;

	public short Flags;

	public byte[] Payload;
}
}

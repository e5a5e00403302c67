/*
 * Interpolates a pair of values at a planar point from a grid file, using bicubic Catmull-Rom
 * weights over the 4 by 4 block of nodes around the point. Node records come from the stream and
 * reader supplied by GridFileBase. The last block read is cached in three 16-element arrays keyed
 * by cellIndices[5], so repeated queries in the same cell skip file access. A node flagged
 * unusable stops the read, clears the cache key and makes the call fail.
 */
using System;
using System.IO;

namespace Geodesy
{
    public sealed class GeoidGridInterpolator : GridFileBase
	{
		/// <summary>
		/// Stencil node indices in row-major order, four rows of four; element 5 is the node
		/// containing the point (second row, second column) and doubles as the cache key.
		/// </summary>
		private int[] cellIndices = new int[16];

		private double[] valuesX = new double[16];

		private double[] valuesY = new double[16];

		public GeoidGridInterpolator(string fileName)
	    	: base(fileName)
		{
		}

		public override bool TryInterpolate(double pointX, double pointY, out double x, out double y)
		{
			x = 0;
			y = 0;
			// Points within one cell of any edge are rejected, because the stencil reaches one
			// node before and two nodes after the containing node in each direction.
			if (pointX <= GridConstants.MinX + GridConstants.CellWidth
				|| pointX >= GridConstants.MaxX - GridConstants.CellWidth
				|| pointY <= GridConstants.MinY + GridConstants.CellHeight
				|| pointY >= GridConstants.MaxY - GridConstants.CellHeight)
			{
				return false;
			}
			bool flag = true;
			// num is the fractional column position inside the cell, in [0,1); num2 is one minus
			// the fractional row position.
			double num = (pointX - GridConstants.MinX) / GridConstants.CellWidth - Math.Floor((pointX - GridConstants.MinX) / GridConstants.CellWidth);
			double num2 = 1 - ((pointY - GridConstants.MinY) / GridConstants.CellHeight - Math.Floor((pointY - GridConstants.MinY) / GridConstants.CellHeight));
			// Node index = column + row * ColumnCount, where the int cast floors the column
			// because the bounds check keeps it positive. Example: column 10.3 in row 4 with
			// ColumnCount 100 gives 410.
			int num3 = (int)((pointX - GridConstants.MinX) / GridConstants.CellWidth + Math.Floor((pointY - GridConstants.MinY) / GridConstants.CellHeight) * GridConstants.ColumnCount);
			if (num3 != this.cellIndices[5])
			{
				this.cellIndices[5] = (int)((pointX - GridConstants.MinX) / GridConstants.CellWidth + Math.Floor((pointY - GridConstants.MinY) / GridConstants.CellHeight) * GridConstants.ColumnCount);
				this.cellIndices[0] = this.cellIndices[5] - GridConstants.ColumnCount - 1;
				this.cellIndices[1] = this.cellIndices[5] - GridConstants.ColumnCount;
				this.cellIndices[2] = this.cellIndices[5] - GridConstants.ColumnCount + 1;
				this.cellIndices[3] = this.cellIndices[5] - GridConstants.ColumnCount + 2;
				this.cellIndices[4] = this.cellIndices[5] - 1;
				this.cellIndices[6] = this.cellIndices[5] + 1;
				this.cellIndices[7] = this.cellIndices[5] + 2;
				this.cellIndices[8] = this.cellIndices[5] + GridConstants.ColumnCount - 1;
				this.cellIndices[9] = this.cellIndices[5] + GridConstants.ColumnCount;
				this.cellIndices[10] = this.cellIndices[5] + GridConstants.ColumnCount + 1;
				this.cellIndices[11] = this.cellIndices[5] + GridConstants.ColumnCount + 2;
				this.cellIndices[12] = this.cellIndices[5] + 2 * GridConstants.ColumnCount - 1;
				this.cellIndices[13] = this.cellIndices[5] + 2 * GridConstants.ColumnCount;
				this.cellIndices[14] = this.cellIndices[5] + 2 * GridConstants.ColumnCount + 1;
				this.cellIndices[15] = this.cellIndices[5] + 2 * GridConstants.ColumnCount + 2;
				for (int i = 0; i < 16; i++)
				{
					// Each record is 17 bytes after the header: a one-byte validity flag, then two
					// 8-byte doubles.
					this.stream.Seek((long)(GridConstants.HeaderSize + this.cellIndices[i] * 17), SeekOrigin.Begin);
					bool flag2 = this.reader.ReadBoolean();
					this.valuesX[i] = this.reader.ReadDouble();
					this.valuesY[i] = this.reader.ReadDouble();
					if (!flag2)
					{
						flag = false;
						// The key becomes -1 so the next call rereads the whole block, since the
						// arrays may now be partly overwritten.
						this.cellIndices[5] = -1;
						break;
					}
				}
			}
			if (flag)
			{
				double[] array = new double[4];
				double[] array2 = new double[4];
				// Catmull-Rom weights for the four columns, which sum to 1 for any num. At num 0.5
				// they are -0.0625, 0.5625, 0.5625 and -0.0625; at num 0 only the containing
				// column gets weight 1.
				array[0] = -0.5 * num + num * num - 0.5 * num * num * num;
				array[1] = 1 - 2.5 * num * num + 1.5 * num * num * num;
				array[2] = 0.5 * num + 2 * num * num - 1.5 * num * num * num;
				array[3] = -0.5 * num * num + 0.5 * num * num * num;
				array2[0] = -0.5 * num2 + num2 * num2 - 0.5 * num2 * num2 * num2;
				array2[1] = 1 - 2.5 * num2 * num2 + 1.5 * num2 * num2 * num2;
				array2[2] = 0.5 * num2 + 2 * num2 * num2 - 1.5 * num2 * num2 * num2;
				array2[3] = -0.5 * num2 * num2 + 0.5 * num2 * num2 * num2;
				double[] array3 = new double[16];
				// Row weights are assigned in reverse (array2[0] to the last row) using num2 = 1 -
				// fraction. Since these weights satisfy w_k(1 - t) = w_(3-k)(t), each row r still
				// gets w_r of the true row fraction.
				array3[12] = array[0] * array2[0];
				array3[8] = array[0] * array2[1];
				array3[4] = array[0] * array2[2];
				array3[0] = array[0] * array2[3];
				array3[13] = array[1] * array2[0];
				array3[9] = array[1] * array2[1];
				array3[5] = array[1] * array2[2];
				array3[1] = array[1] * array2[3];
				array3[14] = array[2] * array2[0];
				array3[10] = array[2] * array2[1];
				array3[6] = array[2] * array2[2];
				array3[2] = array[2] * array2[3];
				array3[15] = array[3] * array2[0];
				array3[11] = array[3] * array2[1];
				array3[7] = array[3] * array2[2];
				array3[3] = array[3] * array2[3];
				x = 0;
				y = 0;
				for (int j = 0; j < 16; j++)
				{
					x += array3[j] * this.valuesX[j];
					y += array3[j] * this.valuesY[j];
				}
			}
			// Results are returned negated, and on failure this turns the zeroed outputs into -0.
			x = -x;
			y = -y;
			return flag;
		}
	}
}

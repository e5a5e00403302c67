/*
 * Fits a correction between observed heights and reference elevations at up to 20 points: a
 * constant offset when one or two points are usable, or a least-squares plane in X and Y about the
 * points' centroid when there are three or more. Fit calls TrySolve, which gathers the usable
 * observations, builds and solves the 3×3 normal equations, and writes a residual into each
 * collected observation. For a plane, Fit also solves the reverse direction. The instance keeps
 * the centroid, offset and coefficients between calls, so TryPredict and TryPredictMeasurement use
 * whatever the last solve left, and they return false until a Fit succeeds.
 */
namespace App
{
	using System;

	public sealed class PlaneRegression
	{
		/// <summary>
		/// Number of observations gathered by the latest CollectObservations; it also indexes the
		/// observations buffer.
		/// </summary>
		private short count;

		private const short MaxObservations = 20;

		public const int ModeLinear = 0;

		public const int ModeOffset = 1;

		public const int ModeFull = 2;

		private Matrix normalMatrix;

		private Matrix rightHandSide;

		/// <summary>
		/// Centroid of the collected X and Y; plane coefficients apply to coordinates taken
		/// relative to it, so it must come from the same solve as the slopes.
		/// </summary>
		private double meanX;

		private double meanY;

		private bool isFitted;

		/// <summary>
		/// Constant height-minus-elevation used when fewer than three points are usable; TrySolve
		/// zeroes it first, so after a plane fit it is 0.
		/// </summary>
		private double offset;

		private bool isPlanar;

		private double slopeX;

		private double slopeY;

		private double intercept;

		/// <summary>
		/// Coefficients of the reverse fit (elevation minus height), read by TryPredictMeasurement.
		/// </summary>
		private double inverseSlopeX;

		private double inverseSlopeY;

		private double inverseIntercept;

		private Observation[] observations = new Observation[20];

		public PlaneRegression()
		{
			this.count = 0;
			this.normalMatrix = null;
			this.rightHandSide = null;
			this.meanX = 0.0;
			this.meanY = 0.0;
			// Reset clears the fitted results but leaves count and the centroid alone.
			this.Reset();
		}

		public int ObservationCount
		{
			get
			{
				return this.count;
			}
		}

		public void Reset()
		{
			this.isFitted = false;
			this.offset = 0.0;
			this.isPlanar = false;
			this.slopeX = 0.0;
			this.slopeY = 0.0;
			this.intercept = 0.0;
			this.inverseSlopeX = 0.0;
			this.inverseSlopeY = 0.0;
			this.inverseIntercept = 0.0;
		}

		public void Fit(Observation[] b)
		{
			// Every TrySolve call overwrites offset, centroid, isPlanar and residuals, so after
			// the reverse solve the forward solve runs again to leave the forward residuals and
			// isPlanar in place.
			if (this.TrySolve(true, b, out this.isPlanar, out this.slopeX, out this.slopeY, out this.intercept))
			{
				if (this.isPlanar)
				{
					bool flag = this.TrySolve(false, b, out this.isPlanar, out this.inverseSlopeX, out this.inverseSlopeY, out this.inverseIntercept);
					bool flag2 = this.TrySolve(true, b, out this.isPlanar, out this.slopeX, out this.slopeY, out this.intercept);
				}
				// Set even when only an offset, not a plane, was fitted.
				this.isFitted = true;
				return;
			}
			this.isFitted = false;
			this.Reset();
		}

		public bool TryPredict(double b, double c, double d, out double e)
		{
			e = 0.0;
			bool result;
			if (this.isFitted)
			{
				if (this.isPlanar)
				{
					// Adds the fitted height-minus-elevation correction at (b, c) to d; for
					// example, with offset 0.4 and no plane, d = 10.0 gives 10.4.
					e = d + ((b - this.meanX) * this.slopeX + (c - this.meanY) * this.slopeY + this.intercept);
				}
				else
				{
					e = d + this.offset;
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool TryPredictMeasurement(double b, double c, Measurement d, out double e)
		{
			e = 0.0;
			bool result;
			if (this.isFitted)
			{
				if (d.IsValid)
				{
					if (this.isPlanar)
					{
						// Uses the reverse coefficients, so a measured value is turned into an
						// estimated elevation.
						e = d.Value + ((b - this.meanX) * this.inverseSlopeX + (c - this.meanY) * this.inverseSlopeY + this.inverseIntercept);
					}
					else
					{
						// Subtracting the same offset undoes what TryPredict adds.
						e = d.Value - this.offset;
					}
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool TrySolve(bool b, Observation[] c, out bool d, out double e, out double f, out double g)
		{
			bool result = false;
			this.offset = 0.0;
			d = false;
			e = 0.0;
			f = 0.0;
			g = 0.0;
			this.meanX = 0.0;
			this.meanY = 0.0;
			int collected = this.CollectObservations(c);
			// With no usable observations, the method returns false and every output stays zero.
			if ((int)this.count >= 1)
			{
				if ((int)this.count == 1)
				{
					// With a single point, the offset is that point's own difference, so its
					// residual is 0.
					this.offset = this.observations[0].Position.Height.Value - this.observations[0].Reference.Elevation;
					this.ComputeResiduals(this.offset);
					result = true;
				}
				else if ((int)this.count == 2)
				{
					this.offset = 0.0;
					for (int i = 0; i < (int)this.count; i++)
					{
						// Example: heights 10.3 and 10.5 over elevations of 10.0 give an offset of
						// 0.4 and residuals of 0.1 and -0.1.
						this.offset += this.observations[i].Position.Height.Value - this.observations[i].Reference.Elevation;
					}
					this.offset /= (double)this.count;
					this.ComputeResiduals(this.offset);
					result = true;
				}
				else
				{
					// Any exception from the matrix steps is caught and swallowed, and TrySolve
					// then returns false.
					try
					{
						this.BuildNormalEquations(b);
						// The normal matrix N is symmetric, so (NᵀN)⁻¹Nᵀ·rhs yields the s with N·s
						// = rhs when the inverse exists; s holds slope X, slope Y and the
						// intercept.
						Matrix transposed = this.normalMatrix.Transpose();
						Matrix product = transposed.Multiply(this.normalMatrix);
						Matrix inverse = product.Inverse();
						Matrix projected = inverse.Multiply(transposed);
						Matrix solution = projected.Multiply(this.rightHandSide);
						d = true;
						e = solution.GetValue(0, 0);
						f = solution.GetValue(1, 0);
						g = solution.GetValue(2, 0);
						this.ComputeResiduals(e, f, g);
						result = true;
					}
					catch
					{
					}
				}
			}
			return result;
		}

		private int CollectObservations(Observation[] b)
		{
			this.count = 0;
			this.meanX = 0.0;
			this.meanY = 0.0;
			for (int i = 0; i < b.Length; i++)
			{
				b[i].Residual = 0.0;
				// Only enabled observations with a valid height are used; the others keep the
				// residual of 0 set just above.
				if (b[i].Enabled && b[i].Position.Height.IsValid)
				{
					this.observations[(int)this.count] = b[i];
					this.meanX += this.observations[(int)this.count].Position.X;
					this.meanY += this.observations[(int)this.count].Position.Y;
					this.count++;
				}
				// Collection stops at 20, the size of the buffer, and later inputs are ignored.
				if ((int)this.count == 20)
				{
					break;
				}
			}
			if ((int)this.count > 0)
			{
				this.meanX /= (double)this.count;
				this.meanY /= (double)this.count;
			}
			return (int)this.count;
		}

		private void ComputeResiduals(double b)
		{
			for (int i = 0; i < (int)this.count; i++)
			{
				// Residual sign is elevation plus correction minus height.
				this.observations[i].Residual = this.observations[i].Reference.Elevation + b - this.observations[i].Position.Height.Value;
			}
		}

		private void ComputeResiduals(double b, double c, double d)
		{
			for (int i = 0; i < (int)this.count; i++)
			{
				double num = b * (this.observations[i].Position.X - this.meanX) + c * (this.observations[i].Position.Y - this.meanY) + d;
				// Same sign convention as the offset version, with the plane's value at the point
				// in place of the offset.
				this.observations[i].Residual = this.observations[i].Reference.Elevation - (this.observations[i].Position.Height.Value - num);
			}
		}

		private void BuildNormalEquations(bool b)
		{
			// Previous matrices are disposed before they are replaced.
			if (this.normalMatrix != null)
			{
				this.normalMatrix.Dispose();
			}
			if (this.rightHandSide != null)
			{
				this.rightHandSide.Dispose();
			}
			this.normalMatrix = new Matrix(3, 3);
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			double num4 = 0.0;
			double num5 = 0.0;
			double num6 = 0.0;
			double num7 = 0.0;
			double num8 = 0.0;
			for (int i = 0; i < (int)this.count; i++)
			{
				double num9;
				// true fits height minus elevation, for TryPredict; false fits the reverse, for
				// TryPredictMeasurement.
				if (b)
				{
					num9 = this.observations[i].Position.Height.Value - this.observations[i].Reference.Elevation;
				}
				else
				{
					num9 = this.observations[i].Reference.Elevation - this.observations[i].Position.Height.Value;
				}
				// Coordinates are centered, so these two sums are near zero and the intercept
				// comes out close to the mean difference; if every point differs by 0.2, the
				// slopes solve to 0 and the intercept to 0.2.
				num += this.observations[i].Position.X - this.meanX;
				num2 += this.observations[i].Position.Y - this.meanY;
				num3 += num9;
				num4 += Math.Pow(this.observations[i].Position.X - this.meanX, 2.0);
				num5 += (this.observations[i].Position.X - this.meanX) * (this.observations[i].Position.Y - this.meanY);
				num6 += (this.observations[i].Position.X - this.meanX) * num9;
				num7 += Math.Pow(this.observations[i].Position.Y - this.meanY, 2.0);
				num8 += (this.observations[i].Position.Y - this.meanY) * num9;
			}
			// Rows and columns are ordered X, Y, constant.
			this.normalMatrix.SetValue(0, 0, num4);
			this.normalMatrix.SetValue(0, 1, num5);
			this.normalMatrix.SetValue(0, 2, num);
			this.normalMatrix.SetValue(1, 0, num5);
			this.normalMatrix.SetValue(1, 1, num7);
			this.normalMatrix.SetValue(1, 2, num2);
			this.normalMatrix.SetValue(2, 0, num);
			this.normalMatrix.SetValue(2, 1, num2);
			this.normalMatrix.SetValue(2, 2, (double)((int)this.count));
			this.rightHandSide = new Matrix(3, 1);
			this.rightHandSide.SetValue(0, 0, num6);
			this.rightHandSide.SetValue(1, 0, num8);
			this.rightHandSide.SetValue(2, 0, num3);
		}
	}
}

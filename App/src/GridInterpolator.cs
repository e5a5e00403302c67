/*
 * Bilinear interpolation over one or two regular longitude/latitude grids of doubles, with the
 * option of adding the second grid's value to the first. Callers fill the public grid fields, then
 * call SetPrimaryCell and SetSecondaryCell to turn them into radian bounds kept in two private
 * records, and only then call TryInterpolate. Lookups read only those records and the value
 * arrays, so later edits to the start, step or count fields have no effect until the matching Set
 * method runs again. Both grids store values with latitude varying fastest and longitude in outer
 * order.
 */
using System;

namespace App
{
	public sealed class GridInterpolator
	{
		public string Name;

		public InterpolationMode Mode;

		public GridFormat Format;

		public int Revision;

		public int LongitudeCount;

		public int LatitudeCount;

		public int Flags;

		public int Status;

		public double[] PrimaryValues;

		public double StartLongitude;

		public double StartLatitude;

		public double LongitudeStep;

		public double LatitudeStep;

		public int ExtraCount;

		public int SecondLongitudeCount;

		public int SecondLatitudeCount;

		public int ExtraIndex;

		public int Phase;

		public double[] SecondaryValues;

		public double SecondStartLongitude;

		public double SecondStartLatitude;

		public double SecondLongitudeStep;

		public double SecondLatitudeStep;

		public bool IsReady;

		/// <summary>
		/// Bounds and steps of the primary grid as used by lookups; only SetPrimaryCell writes it,
		/// with longitude columns counted down from MaxLongitude.
		/// </summary>
		private SurveyRecord primaryCell;

		/// <summary>
		/// Secondary counterpart of primaryCell, written only by SetSecondaryCell, with longitude
		/// columns counted up from MinLongitude.
		/// </summary>
		private SurveyRecord secondaryCell;

		public GridInterpolator()
		{
			this.Mode = InterpolationMode.Primary;
			this.Format = GridFormat.Default;
			this.IsReady = false;
		}

		/// <summary>
		/// Empties both value arrays and zeroes every count, start and secondary step, so no lookup
		/// should be attempted until new data is loaded and both Set methods are called again.
		/// </summary>
		public void Reset()
		{
			this.PrimaryValues = new double[0];
			this.Revision = 0;
			this.LongitudeCount = 0;
			this.LatitudeCount = 0;
			this.Flags = 0;
			this.Status = 0;
			this.StartLongitude = 0.0;
			this.StartLatitude = 0.0;
			this.LongitudeStep = 0.0005817764173314432;
			// The primary grid gets square cells by default, with the latitude step equal to the
			// longitude step.
			this.LatitudeStep = this.LongitudeStep;
			this.SecondaryValues = new double[0];
			this.ExtraCount = 0;
			this.SecondLongitudeCount = 0;
			this.SecondLatitudeCount = 0;
			this.ExtraIndex = 0;
			this.Phase = 0;
			this.SecondStartLongitude = 0.0;
			this.SecondStartLatitude = 0.0;
			this.SecondLongitudeStep = 0.0;
			this.SecondLatitudeStep = 0.0;
		}

		/// <summary>
		/// Returns the primary result alone; in Combined mode a secondary value is added only when
		/// the point also lies inside the secondary grid, and a secondary miss leaves the primary
		/// value unchanged.
		/// </summary>
		public bool TryInterpolate(double longitude, double latitude, out double value)
		{
			value = 0.0;
			bool result = this.TryInterpolatePrimary(longitude, latitude, out value);
			if (this.Mode == InterpolationMode.Combined && result)
			{
				double secondValue;
				if (this.TryInterpolateSecondary(longitude, latitude, out secondValue))
				{
					value += secondValue;
				}
			}
			return result;
		}

		/// <summary>
		/// Start values are read as degrees and converted to radians, but the steps are added
		/// without conversion, so LongitudeStep and LatitudeStep must already be in radians.
		/// </summary>
		public void SetPrimaryCell()
		{
			double minLongitude = this.StartLongitude * Math.PI / 180.0;
			double maxLongitude;
			double minLatitude = this.StartLatitude * Math.PI / 180.0;
			// The last node lies count - 1 steps past the first, e.g. 5 columns with step 0.002
			// give a span of 0.008.
			maxLongitude = minLongitude + this.LongitudeStep * (double)(this.LongitudeCount - 1);
			double maxLatitude = minLatitude + this.LatitudeStep * (double)(this.LatitudeCount - 1);
			// A grid that starts above pi is shifted by one full turn to fall into the range -pi to
			// pi; one that crosses pi keeps its bounds in order.
			if (minLongitude > Math.PI)
			{
				minLongitude -= 2.0 * Math.PI;
				maxLongitude -= 2.0 * Math.PI;
			}
			this.primaryCell.LatitudeStep = this.LatitudeStep;
			this.primaryCell.LongitudeStep = this.LongitudeStep;
			this.primaryCell.LatitudeCount = this.LatitudeCount;
			this.primaryCell.LongitudeCount = this.LongitudeCount;
			this.primaryCell.MinLongitude = minLongitude;
			this.primaryCell.MinLatitude = minLatitude;
			this.primaryCell.MaxLongitude = maxLongitude;
			this.primaryCell.MaxLatitude = maxLatitude;
			// Marks the primary grid's longitude columns as running from MaxLongitude downward.
			this.primaryCell.Descending = true;
		}

		public void SetSecondaryCell()
		{
			double minLongitude = this.SecondStartLongitude * Math.PI / 180.0;
			double maxLongitude;
			double minLatitude = this.SecondStartLatitude * Math.PI / 180.0;
			maxLongitude = minLongitude + this.SecondLongitudeStep * (double)(this.SecondLongitudeCount - 1);
			double maxLatitude = minLatitude + this.SecondLatitudeStep * (double)(this.SecondLatitudeCount - 1);
			// Same one-turn shift as applied to the primary bounds.
			if (minLongitude > Math.PI)
			{
				minLongitude -= 2.0 * Math.PI;
				maxLongitude -= 2.0 * Math.PI;
			}
			this.secondaryCell.LatitudeStep = this.SecondLatitudeStep;
			this.secondaryCell.LongitudeStep = this.SecondLongitudeStep;
			this.secondaryCell.LatitudeCount = this.SecondLatitudeCount;
			this.secondaryCell.LongitudeCount = this.SecondLongitudeCount;
			this.secondaryCell.MinLongitude = minLongitude;
			this.secondaryCell.MinLatitude = minLatitude;
			this.secondaryCell.MaxLongitude = maxLongitude;
			this.secondaryCell.MaxLatitude = maxLatitude;
			this.secondaryCell.Descending = false;
		}

		/// <summary>
		/// Both bounds checks are inclusive, so a point on the grid edge is accepted and relies on
		/// the index clamping below.
		/// </summary>
		private bool TryInterpolatePrimary(double longitude, double latitude, out double value)
		{
			bool result = false;
			value = 0.0;
			if (longitude >= this.primaryCell.MinLongitude && longitude <= this.primaryCell.MaxLongitude && latitude >= this.primaryCell.MinLatitude && latitude <= this.primaryCell.MaxLatitude)
			{
				int longitudeIndex;
				double cellLongitude;
				// With Descending, column 0 sits at MaxLongitude; e.g. Max 0.010, step 0.002 and
				// longitude 0.005 give index 2 and cellLongitude 0.006, and column 3 lies at
				// 0.004.
				if (this.primaryCell.Descending)
				{
					longitudeIndex = (int)(Math.Abs(longitude - this.primaryCell.MaxLongitude) / this.primaryCell.LongitudeStep);
					cellLongitude = this.primaryCell.MaxLongitude - (double)longitudeIndex * this.primaryCell.LongitudeStep;
				}
				else
				{
					longitudeIndex = (int)(Math.Abs(longitude - this.primaryCell.MinLongitude) / this.primaryCell.LongitudeStep);
					cellLongitude = this.primaryCell.MinLongitude + (double)longitudeIndex * this.primaryCell.LongitudeStep;
				}
				// A point on the last node would index one past the final cell, so it is moved
				// back one cell and uses fraction 1; this needs at least two nodes on each axis,
				// or the index becomes -1.
				if (longitudeIndex >= this.primaryCell.LongitudeCount - 1)
				{
					longitudeIndex--;
				}
				int latitudeIndex = (int)((latitude - this.primaryCell.MinLatitude) / this.primaryCell.LatitudeStep);
				if (latitudeIndex >= this.primaryCell.LatitudeCount - 1)
				{
					latitudeIndex--;
				}
				double cellLatitude = this.primaryCell.MinLatitude + (double)latitudeIndex * this.primaryCell.LatitudeStep;
				// The flat index is latitude plus longitude times LatitudeCount; e.g.
				// latitudeIndex 1, longitudeIndex 2 and LatitudeCount 4 give 9, the next latitude
				// is 10, and the next column gives 13 and 14.
				int index = latitudeIndex + longitudeIndex * this.primaryCell.LatitudeCount;
				Measurement first;
				first.IsValid = true;
				first.Value = this.PrimaryValues[index];
				Measurement second;
				second.IsValid = true;
				second.Value = this.PrimaryValues[index + 1];
				if (first.IsValid && second.IsValid)
				{
					index = latitudeIndex + (longitudeIndex + 1) * this.primaryCell.LatitudeCount;
					Measurement third;
					third.IsValid = true;
					third.Value = this.PrimaryValues[index];
					Measurement fourth;
					fourth.IsValid = true;
					fourth.Value = this.PrimaryValues[index + 1];
					if (third.IsValid && fourth.IsValid)
					{
						// The two values from each column are blended along latitude first, giving
						// lowerValue for column longitudeIndex and upperValue for column
						// longitudeIndex + 1.
						double lowerValue = (latitude - cellLatitude) * (second.Value - first.Value) / this.primaryCell.LatitudeStep + first.Value;
						double upperValue = (latitude - cellLatitude) * (fourth.Value - third.Value) / this.primaryCell.LatitudeStep + third.Value;
						if (!this.primaryCell.Descending)
						{
							value = (upperValue - lowerValue) * (longitude - cellLongitude) / this.primaryCell.LongitudeStep + lowerValue;
						}
						else
						{
							// Column longitudeIndex + 1 lies at a smaller longitude here, so the
							// fraction is measured downward from cellLongitude; in the example
							// above, (0.006 - 0.005) / 0.002 gives 0.5.
							value = (upperValue - lowerValue) * (cellLongitude - longitude) / this.primaryCell.LongitudeStep + lowerValue;
						}
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same bilinear lookup as TryInterpolatePrimary, run on the secondary record and
		/// SecondaryValues, where Descending is false so columns count upward from MinLongitude.
		/// </summary>
		private bool TryInterpolateSecondary(double longitude, double latitude, out double value)
		{
			bool result = false;
			value = 0.0;
			if (longitude >= this.secondaryCell.MinLongitude && longitude <= this.secondaryCell.MaxLongitude && latitude >= this.secondaryCell.MinLatitude && latitude <= this.secondaryCell.MaxLatitude)
			{
				int longitudeIndex;
				double cellLongitude;
				if (this.secondaryCell.Descending)
				{
					longitudeIndex = (int)(Math.Abs(longitude - this.secondaryCell.MaxLongitude) / this.secondaryCell.LongitudeStep);
					cellLongitude = this.secondaryCell.MaxLongitude - (double)longitudeIndex * this.secondaryCell.LongitudeStep;
				}
				else
				{
					longitudeIndex = (int)(Math.Abs(longitude - this.secondaryCell.MinLongitude) / this.secondaryCell.LongitudeStep);
					cellLongitude = this.secondaryCell.MinLongitude + (double)longitudeIndex * this.secondaryCell.LongitudeStep;
				}
				if (longitudeIndex >= this.secondaryCell.LongitudeCount - 1)
				{
					longitudeIndex--;
				}
				int latitudeIndex = (int)((latitude - this.secondaryCell.MinLatitude) / this.secondaryCell.LatitudeStep);
				if (latitudeIndex >= this.secondaryCell.LatitudeCount - 1)
				{
					latitudeIndex--;
				}
				double cellLatitude = this.secondaryCell.MinLatitude + (double)latitudeIndex * this.secondaryCell.LatitudeStep;
				int index = latitudeIndex + longitudeIndex * this.secondaryCell.LatitudeCount;
				Measurement first;
				first.IsValid = true;
				first.Value = this.SecondaryValues[index];
				Measurement second;
				second.IsValid = true;
				second.Value = this.SecondaryValues[index + 1];
				if (first.IsValid && second.IsValid)
				{
					index = latitudeIndex + (longitudeIndex + 1) * this.secondaryCell.LatitudeCount;
					Measurement third;
					third.IsValid = true;
					third.Value = this.SecondaryValues[index];
					Measurement fourth;
					fourth.IsValid = true;
					fourth.Value = this.SecondaryValues[index + 1];
					if (third.IsValid && fourth.IsValid)
					{
						double lowerValue = (latitude - cellLatitude) * (second.Value - first.Value) / this.secondaryCell.LatitudeStep + first.Value;
						double upperValue = (latitude - cellLatitude) * (fourth.Value - third.Value) / this.secondaryCell.LatitudeStep + third.Value;
						if (!this.secondaryCell.Descending)
						{
							value = (upperValue - lowerValue) * (longitude - cellLongitude) / this.secondaryCell.LongitudeStep + lowerValue;
						}
						else
						{
							value = (upperValue - lowerValue) * (cellLongitude - longitude) / this.secondaryCell.LongitudeStep + lowerValue;
						}
						result = true;
					}
				}
			}
			return result;
		}
	}
}

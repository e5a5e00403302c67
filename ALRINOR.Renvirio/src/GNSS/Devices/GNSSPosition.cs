using System;
using System.Collections.Generic;

namespace ALRINOR.Renvirio.GNSS.Devices
{
	/// <summary>
	/// A position: one epoch of the receiver or the result of a point occupation.
	/// </summary>
	internal interface IGNSSPosition
	{
		/// <summary>Degrees, north positive.</summary>
		double Latitude { get; }

		/// <summary>Degrees, east positive.</summary>
		double Longitude { get; }

		/// <summary>Ellipsoidal height in metres.</summary>
		double Height { get; }

		GNSSSolutionType SolutionType { get; }

		DateTime Time { get; }

		/// <summary>Epochs the position was computed from (1 for a single epoch).</summary>
		int NumberOfEpochs { get; }
	}

	/// <summary>
	/// What was recorded while a point was occupied.
	/// </summary>
	internal interface IGNSSObservation
	{
		uint PointNumber { get; }

		string PointID { get; }

		/// <summary>Every epoch received during the occupation, used or not.</summary>
		IList<IGNSSPosition> Epochs { get; }
	}

	internal class GNSSPosition : IGNSSPosition
	{
		public GNSSPosition(double dLatitude, double dLongitude, double dHeight, GNSSSolutionType eSolutionType, DateTime dtTime)
			: this(dLatitude, dLongitude, dHeight, eSolutionType, dtTime, 1)
		{
		}

		public GNSSPosition(double dLatitude, double dLongitude, double dHeight, GNSSSolutionType eSolutionType, DateTime dtTime, int nEpochs)
		{
			Latitude = dLatitude;
			Longitude = dLongitude;
			Height = dHeight;
			SolutionType = eSolutionType;
			Time = dtTime;
			NumberOfEpochs = nEpochs;
		}

		public double Latitude { get; }

		public double Longitude { get; }

		public double Height { get; }

		public GNSSSolutionType SolutionType { get; }

		public DateTime Time { get; }

		public int NumberOfEpochs { get; }
	}

	internal class GNSSObservation : IGNSSObservation
	{
		public GNSSObservation(uint nPointNumber, string strPointID, DateTime dtStart, DateTime dtEnd, IList<IGNSSPosition> lstEpochs)
		{
			PointNumber = nPointNumber;
			PointID = strPointID;
			StartTime = dtStart;
			EndTime = dtEnd;
			Epochs = lstEpochs;
		}

		public uint PointNumber { get; }

		public string PointID { get; }

		public DateTime StartTime { get; }

		public DateTime EndTime { get; }

		public IList<IGNSSPosition> Epochs { get; }
	}

	/// <summary>
	/// Collects the epochs of one point occupation and averages them. Only the epochs of the best
	/// solution type seen count, so a float or code epoch never dilutes a fixed solution; epochs
	/// without a valid solution or coordinates never count.
	/// </summary>
	internal class GNSSPointOccupation
	{
		private readonly List<IGNSSPosition> m_lstEpochs = new List<IGNSSPosition>();
		private readonly DateTime m_dtStart = DateTime.Now;

		public DateTime StartTime
		{ get { return m_dtStart; } }

		public IList<IGNSSPosition> Epochs
		{ get { return m_lstEpochs; } }

		public void Add(IGNSSPosition epoch)
		{
			lock (m_lstEpochs)
				m_lstEpochs.Add(epoch);
		}

		/// <summary>
		/// Averages the usable epochs; throws when there is none.
		/// </summary>
		public IGNSSPosition Average()
		{
			List<IGNSSPosition> lstUsable;
			lock (m_lstEpochs)
				lstUsable = m_lstEpochs.FindAll(e => e.SolutionType != GNSSSolutionType.Invalid
					&& !double.IsNaN(e.Latitude) && !double.IsNaN(e.Longitude) && !double.IsNaN(e.Height));
			if (lstUsable.Count == 0)
				throw new InvalidOperationException("No epoch with a valid solution was received during the occupation.");

			GNSSSolutionType eBest = GNSSSolutionType.Invalid;
			foreach (IGNSSPosition epoch in lstUsable)
				if (epoch.SolutionType > eBest)
					eBest = epoch.SolutionType;

			double dLat = 0, dLon = 0, dHgt = 0;
			int nUsed = 0;
			DateTime dtLast = DateTime.MinValue;
			foreach (IGNSSPosition epoch in lstUsable)
			{
				if (epoch.SolutionType != eBest)
					continue;
				dLat += epoch.Latitude;
				dLon += epoch.Longitude;
				dHgt += epoch.Height;
				nUsed++;
				if (epoch.Time > dtLast)
					dtLast = epoch.Time;
			}
			return new GNSSPosition(dLat / nUsed, dLon / nUsed, dHgt / nUsed, eBest, dtLast, nUsed);
		}
	}
}

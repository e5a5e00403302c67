using System;
using System.Collections.Generic;
using ALRINOR.Renvirio.GNSS.Devices;

namespace ALRINOR.Renvirio.GNSS
{
	/// <summary>
	/// Logs the epochs of the receiver: while moving, at most one every LoggingRateKinematic
	/// seconds; while a point is occupied, every epoch, which StopPointOccupation averages into
	/// the point's position.
	/// </summary>
	internal class GNSSDataLogger
	{
		private IGNSSDevice m_Device;
		private readonly GNSSDataLoggingSystemEvents.OnEpochEventHandler m_evhOnEpoch;
		private readonly List<IGNSSPosition> m_lstKinematicEpochs = new List<IGNSSPosition>();
		private GNSSPointOccupation m_Occupation;
		private bool m_bLogging;
		private int m_nLoggingRateKinematic = 1;

		public GNSSDataLogger()
		{
			m_evhOnEpoch = new GNSSDataLoggingSystemEvents.OnEpochEventHandler(OnEpoch);
		}

		/// <summary>
		/// The receiver whose epochs are logged.
		/// </summary>
		public IGNSSDevice Device
		{
			get { return m_Device; }
			set
			{
				if (m_Device is IGNSSDataLoggingSystem)
					((IGNSSDataLoggingSystem)m_Device).OnEpoch -= m_evhOnEpoch;
				m_Device = value;
				if (m_Device is IGNSSDataLoggingSystem)
					((IGNSSDataLoggingSystem)m_Device).OnEpoch += m_evhOnEpoch;
			}
		}

		/// <summary>
		/// Seconds between logged epochs while no point is occupied.
		/// </summary>
		public int LoggingRateKinematic
		{
			get { return m_nLoggingRateKinematic; }
			set { m_nLoggingRateKinematic = value; }
		}

		public bool IsLogging()
		{
			return m_bLogging;
		}

		public void StopLogging()
		{
			m_bLogging = false;
			m_Occupation = null;
		}

		/// <summary>
		/// Starts logging if needed and begins a point: every epoch from now on belongs to it.
		/// </summary>
		public void StartPointOccupation()
		{
			if (!(m_Device is IGNSSDataLoggingSystem))
				throw new InvalidOperationException("The device does not log data.");
			m_bLogging = true;
			m_Occupation = new GNSSPointOccupation();
		}

		/// <summary>
		/// Ends the point and averages its epochs; logging goes on.
		/// </summary>
		public void StopPointOccupation(uint ulPointNum, string strPointID, out IGNSSPosition Pos, out IGNSSObservation Obs)
		{
			GNSSPointOccupation occupation = m_Occupation;
			if (occupation == null)
				throw new InvalidOperationException("No point occupation was started.");
			m_Occupation = null;
			Pos = occupation.Average();
			Obs = new GNSSObservation(ulPointNum, strPointID, occupation.StartTime, DateTime.Now, new List<IGNSSPosition>(occupation.Epochs));
		}

		private void OnEpoch(IGNSSPosition epoch)
		{
			if (!m_bLogging)
				return;
			GNSSPointOccupation occupation = m_Occupation;
			if (occupation != null)
			{
				occupation.Add(epoch);
				return;
			}
			lock (m_lstKinematicEpochs)
			{
				IGNSSPosition last = m_lstKinematicEpochs.Count > 0 ? m_lstKinematicEpochs[m_lstKinematicEpochs.Count - 1] : null;
				if (last == null || (epoch.Time - last.Time).TotalSeconds >= m_nLoggingRateKinematic)
					m_lstKinematicEpochs.Add(epoch);
			}
		}
	}
}

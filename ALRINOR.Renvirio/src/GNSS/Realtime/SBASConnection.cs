/*
 * An SBAS realtime source connection that stores nothing and only reports its type as SBAS.
 */
using System;
using ALRINOR.Renvirio.Devices;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	[Serializable]
	internal class SBASConnection : IRealtimeSourceConnection
	{
		#region Public

		public SBASConnection()
		{
		}

		#endregion

		#region IRealtimeSourceConnection Members

        public RealtimeSourceConnectionType Type
		{
			get
            {
                return RealtimeSourceConnectionType.SBAS;
            }
		}

		#endregion
	}
}

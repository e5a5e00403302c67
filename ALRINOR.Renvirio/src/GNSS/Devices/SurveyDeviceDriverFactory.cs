using System.Collections.Generic;
using ALRINOR.Renvirio.SurveyDeviceDrivers;

namespace ALRINOR.Renvirio.GNSS.Devices
{
	/// <summary>
	/// Creates the receiver drivers once and hands them out by kind.
	/// </summary>
	internal class SurveyDeviceDriverFactory : ISurveyDeviceDriverFactory
	{
		private List<ISurveyDeviceDriver> m_lstGNSSDrivers;

		public IList<ISurveyDeviceDriver> GetDrivers(SurveyDeviceDriverType eType)
		{
			if (m_lstGNSSDrivers == null)
				m_lstGNSSDrivers = new List<ISurveyDeviceDriver> { new SurveyDeviceDriverGS0506(), new SurveyDeviceDriverGG02() };
			return m_lstGNSSDrivers;
		}
	}
}
